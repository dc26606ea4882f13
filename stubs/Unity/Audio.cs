// Stand-in for Unity's AudioClip and AudioSource: nothing is heard; a played clip lasts its length of
// simulated time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>
        /// Ignores channels and stream and holds no samples; only the name and the length
        /// (lengthSamples / frequency seconds, as in Unity) are kept.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        private double _endTime;
        private float _pausedRemaining = -1f;

        private AudioClip _clip;

        public AudioClip clip
        {
            get => _clip;
            set
            {
                _clip = value;
                Stop();
            }
        }

        public bool isPlaying => clip != null && Time.timeAsDouble < _endTime - FrameLoop.TimeTolerance;

        public void Play()
        {
            if (clip == null)
            {
                return;
            }

            _endTime = Time.timeAsDouble + (_pausedRemaining >= 0f ? _pausedRemaining : clip.length);
            _pausedRemaining = -1f;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                _pausedRemaining = (float)(_endTime - Time.timeAsDouble);
                _endTime = 0;
            }
        }

        public void Stop()
        {
            _endTime = 0;
            _pausedRemaining = -1f;
        }
    }
}
