/*
 * Finds an AudioClip in ClipList by name and plays it once on AudioSource, either at once or from
 * a coroutine after a delay. OnAllowPlay is checked before the lookup, so a subclass can mute all
 * sounds, and an unknown name plays nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace valvador.managers.sound
{
    /// <summary>
    /// Plays the clip named after a sound, after an optional delay, when OnAllowPlay says so.
    /// </summary>
    public class NSoundManager : NManager
    {
        public List<AudioClip> ClipList;
        public AudioSource AudioSource;

        public void Play(string soundName)
        {
            Play(soundName, 0f);
        }

        public void Play(string soundName, float delay)
        {
            if (!OnAllowPlay())
            {
                return;
            }

            AudioClip clip = ClipList.Find(x => x.name == soundName);
            if (clip == null)
            {
                return;
            }

            // A delay of zero or less plays at once. A delay of 0.5 waits half a second of scaled
            // game time first.
            if (delay <= 0f)
            {
                AudioSource.PlayOneShot(clip);
            }
            else
            {
                StartCoroutine(PlayDelayed(clip, delay));
            }
        }

        IEnumerator PlayDelayed(AudioClip clip, float delay)
        {
            yield return new WaitForSeconds(delay);
            AudioSource.PlayOneShot(clip);
        }

        protected virtual bool OnAllowPlay()
        {
            return true;
        }
    }
}
