// Stand-in for Unity's UnityEngine.Animations.ParentConstraint: while active, each frame after Update it
// places its object at the weighted sources, each with its translation offset (in the source's rotation)
// and rotation offset. A MonoBehaviour here only so that the frame loop reaches its LateUpdate.
using System.Collections.Generic;

namespace UnityEngine.Animations
{
    public struct ConstraintSource
    {
        public Transform sourceTransform { get; set; }
        public float weight { get; set; }
    }

    public class ParentConstraint : MonoBehaviour
    {
        private readonly List<(ConstraintSource source, Vector3 translation, Vector3 rotation)> _sources =
            new List<(ConstraintSource, Vector3, Vector3)>();

        public bool constraintActive { get; set; }
        public int sourceCount => _sources.Count;

        public int AddSource(ConstraintSource source)
        {
            _sources.Add((source, Vector3.zero, Vector3.zero));
            return _sources.Count - 1;
        }

        public void RemoveSource(int index) => _sources.RemoveAt(index);
        public ConstraintSource GetSource(int index) => _sources[index].source;

        public void GetSources(List<ConstraintSource> sources)
        {
            sources.Clear();
            _sources.ForEach(s => sources.Add(s.source));
        }

        public void SetTranslationOffset(int index, Vector3 value) => _sources[index] = (_sources[index].source, value, _sources[index].rotation);
        public void SetRotationOffset(int index, Vector3 value) => _sources[index] = (_sources[index].source, _sources[index].translation, value);

        private void LateUpdate()
        {
            float total = 0f;
            var position = Vector3.zero;
            var rotation = Quaternion.identity;
            foreach (var (source, translation, rotationOffset) in _sources)
            {
                var from = source.sourceTransform;
                if (!constraintActive || !from || source.weight <= 0f)
                {
                    continue;
                }

                total += source.weight;
                position += (from.position + from.rotation * translation) * source.weight;
                rotation = Quaternion.Lerp(rotation, from.rotation * Quaternion.Euler(rotationOffset),
                    source.weight / total);
            }

            // Sources are blended by their weights only; Unity's ParentConstraint also applies the
            // constraint's overall weight property, which this stub does not have.
            if (total > 0f)
            {
                transform.position = position / total;
                transform.rotation = rotation;
            }
        }
    }
}
