// Stand-in for the standard Varwin objects that scene logic uses, under the type names the logic gives them
// (the player and the panel, which logic reaches only by id, under plain names), with the members it calls.
// Nothing is drawn or heard: a text or panel keeps its text, an audio object plays its AudioSource.
using System;
using System.Collections.Generic;
using UnityEngine;
using Varwin.PlatformAdapter;

namespace Varwin.Types.VarwinAudio_5224d1b14af24efa86f01b8fcc1065c3
{
    // Plays the AudioSource the host gave the object.
    public class VarwinAudioWrapper : Wrapper
    {
        public VarwinAudioWrapper(GameObject gameObject) : base(gameObject)
        {
        }

        public void Play() => GetGameObject().GetComponent<AudioSource>().Play();
        public void Stop() => GetGameObject().GetComponent<AudioSource>().Stop();
    }
}

namespace Varwin.Types.VText_176c93d4d27b4f769e31f784b49afb30
{
    public class VTextWrapper : Wrapper
    {
        public VTextWrapper(GameObject gameObject) : base(gameObject)
        {
        }

        public string Text { get; private set; }
        public Color TextColor { get; set; } = new Color(1f, 1f, 1f);

        public void SetTextBlockly(string text) => Text = text;
    }
}

namespace Varwin.Types.VarwinImage_a04929dca29d4babbbd1fb979d93af47
{
    public class VarwinImageWrapper : Wrapper
    {
        public VarwinImageWrapper(GameObject gameObject) : base(gameObject)
        {
        }
    }
}

namespace Varwin.Types.CustomZone_610793b3a89e405daa2ecf1527337d5a
{
    // A trigger zone: the host delivers the contacts (OnTriggerEnter / OnTriggerExit) as the physics engine would.
    public class CustomZoneWrapper : Wrapper
    {
        public CustomZoneWrapper(GameObject gameObject) : base(gameObject)
        {
            gameObject.AddComponent<CustomZone>().Wrapper = this;
        }

        // The object that entered, then the zone.
        public event Action<Wrapper, Wrapper> Zone_0_ObjectEntered;

        public bool IsContainObject(Wrapper target) => GetGameObject().GetComponent<CustomZone>().Contained.Contains(target);

        internal void Entered(Wrapper target) => Zone_0_ObjectEntered?.Invoke(target, this);
    }

    public class CustomZone : MonoBehaviour
    {
        internal readonly HashSet<Wrapper> Contained = new HashSet<Wrapper>();
        internal CustomZoneWrapper Wrapper;

        private void OnTriggerEnter(Collider other)
        {
            var target = other.gameObject.GetWrapper();
            if (!(target is NullWrapper) && Contained.Add(target))
            {
                Wrapper.Entered(target);
            }
        }

        private void OnTriggerExit(Collider other) => Contained.Remove(other.gameObject.GetWrapper());
    }
}

namespace Varwin.Types
{
    public class PanelWrapper : Wrapper
    {
        public PanelWrapper(GameObject gameObject) : base(gameObject)
        {
        }

        public string PanelText { get; set; }
    }

    // The player, spawned on the rig of the input adapter's player.
    public class PlayerWrapper : Wrapper
    {
        private readonly Vector3 _startPosition;

        public PlayerWrapper(GameObject gameObject) : base(gameObject)
        {
            _startPosition = gameObject.transform.position;
        }

        public Vector3 HeadPosition => InputAdapter.Instance.PlayerController.Nodes.Head.Transform.position;

        public void TeleportToObject(Wrapper target) => GetGameObject().transform.position = target.GetGameObject().transform.position;
        public void TeleportToStartPosition() => GetGameObject().transform.position = _startPosition;
    }
}
