/*
 * Plays clips from AudioClips on the required AudioSource, chosen by name or at random.
 * OnEndPlaying is raised with the clip name when playback stops. Update polls the source each
 * frame against the last seen playing state to detect that stop. Pausing and Stop keep the event
 * from firing.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SupportLibrary
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioBehaviour : MonoBehaviour
    {
        public  event EventDelegate.StringEventHandler OnEndPlaying;

        /// <summary>
        /// Filled lazily by GetAudioSource on first access through the AudioSource property.
        /// </summary>
        private AudioSource _audioSource;

        public AudioSource AudioSource => GetAudioSource();

        public AudioClip[] AudioClips;

        private bool _isPlaying;

        private void Update()
        {
            // Only a change in playing state since the last frame is handled.
            if (_isPlaying == AudioSource.isPlaying)
                return;

            _isPlaying = AudioSource.isPlaying;
            if (!_isPlaying && AudioSource.clip)
                OnEndPlaying?.Invoke(AudioSource.clip.name);
        }

        /// <summary>
        ///     Воспроизвести случайно звук из списка аудиоклипов
        /// </summary>
        public void PlayRandom()
        {
            if (AudioClips == null || AudioClips.Length == 0)
            {
                Debug.LogError("[AudioBehaviour]. List of audio clips is empty.");
                return;
            }

            // The integer Random.Range excludes its upper bound, so the index runs 0 to Length-1.
            // The clip then goes through a name lookup.
            var clipName = AudioClips[Random.Range(0, AudioClips.Length)].name;
            Play(clipName);
        }

        public void Play(string clipName)
        {
            if (AudioClips == null || AudioClips.Length == 0)
            {
                Debug.LogError("[AudioBehaviour]. List of audio clips is empty.");
                return;
            }

            foreach (var audioClip in AudioClips)
            {
                // The first clip whose name matches wins, so clips sharing a name never play after
                // the first.
                if (audioClip.name == clipName)
                {
                    AudioSource.clip = audioClip;
                    AudioSource.Play();
                    return;
                }
            }

            Debug.LogError("[AudioBehaviour]. Audio clip with name '" + clipName + "' not found!");
        }

        public void Stop()
        {
            AudioSource.Stop();
            // With the clip cleared, the next Update sees no clip and raises no OnEndPlaying for a
            // manual stop.
            AudioSource.clip = null;
        }

        public void TogglePause()
        {
            if (AudioSource.isPlaying)
            {
                AudioSource.Pause();
                // The cached state now matches the paused source, so Update sees no change and
                // raises no end event.
                _isPlaying = false; // paused, not ended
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
