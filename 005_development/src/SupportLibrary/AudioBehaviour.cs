/*
 * Wraps an AudioSource to play named or random clips from AudioClips and raises OnEndPlaying when
 * a clip stops on its own. Update polls AudioSource.isPlaying once per frame and acts only on a
 * change, while Stop and TogglePause adjust state so that stopping or pausing does not count as an
 * ending.
 */
using UnityEngine;

namespace SupportLibrary
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioBehaviour : MonoBehaviour
    {
        public event EventDelegate.StringEventHandler OnEndPlaying;

        /// <summary>
        /// Looks up the AudioSource on first use and then reuses the cached component.
        /// </summary>
        public AudioSource AudioSource => GetAudioSource();

        private AudioSource _audioSource;
        public AudioClip[] AudioClips;
        private bool _isPlaying;

        private void Update()
        {
            if (_isPlaying == AudioSource.isPlaying)
            {
                return;
            }

            _isPlaying = AudioSource.isPlaying;

            // Reached only on a playing-to-stopped change; Stop clears the clip first, so a manual
            // stop raises nothing.
            if (!_isPlaying && AudioSource.clip)
            {
                OnEndPlaying?.Invoke(AudioSource.clip.name);
            }
        }

        public void PlayRandom()
        {
            if (AudioClips == null || AudioClips.Length == 0)
            {
                Debug.LogError("[AudioBehaviour]. List of audio clips is empty.");
                return;
            }

            // Random.Range with integers excludes the upper bound, so any index from 0 to Length -
            // 1 can be picked.
            var name = AudioClips[Random.Range(0, AudioClips.Length)].name;

            Play(name);
        }

        public void Play(string clipName)
        {
            if (AudioClips == null || AudioClips.Length == 0)
            {
                Debug.LogError("[AudioBehaviour]. List of audio clips is empty.");
                return;
            }

            // The first clip whose name matches is played, and playing a different clip while one
            // is still playing causes no stop in the polled state, so no end event is raised for
            // the replaced clip.
            foreach (var clip in AudioClips)
            {
                if (clip.name != clipName)
                {
                    continue;
                }

                AudioSource.clip = clip;
                AudioSource.Play();
                return;
            }

            Debug.LogError($"[AudioBehaviour]. Audio clip with name '{clipName}' not found!");
        }

        public void Stop()
        {
            AudioSource.Stop();
            AudioSource.clip = null;
        }

        public void TogglePause()
        {
            if (AudioSource.isPlaying)
            {
                AudioSource.Pause();
                // Setting the flag here means the next Update sees no change and raises no end
                // event for the pause.
                _isPlaying = false; // a paused clip has not ended
            }
            else
            {
                AudioSource.Play();
            }
        }

        private AudioSource GetAudioSource()
        {
            if (!_audioSource)
            {
                _audioSource = GetComponent<AudioSource>();
            }

            return _audioSource;
        }
    }
}
