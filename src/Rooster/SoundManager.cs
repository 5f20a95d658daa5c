/*
 * Plays looping music tracks and one-shot sounds from two clip lists, looked up by clip name. Each
 * music clip gets its own child AudioSource, named after the clip and kept in musicList, which is
 * reused on later calls. Music and sound each have an on/off switch stored in PlayerPrefs under
 * "music" and "sound". PlayerPrefs.GetInt returns 0 for a missing key, so both are off until
 * MusicOn or SoundOn is called.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rooster
{
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Filled by Instance from the scene the first time it is read.
        /// </summary>
        public static SoundManager ins;
        [Range(0f, 1f)]
        public float volume = 1;
        [Range(0f, 1f)]
        public float volumeMusic = 1;
        public bool debugLevel;

        public List<AudioClip> musics;
        public List<AudioClip> sounds;

        private List<AudioSource> musicList = new List<AudioSource>();

        public static SoundManager Instance
        {
            get
            {
                if (ins == null)
                {
                    ins = GameObject.FindObjectOfType<SoundManager>();
                }
                return ins;
            }
        }

        #region MUSIC
        public void PlayMusic(string musicName)
        {
            PlayMusic(musicName, false);
        }

        /// <summary>
        /// isReload true leaves other tracks playing; otherwise all are stopped first. An unknown
        /// name plays nothing and stops nothing.
        /// </summary>
        public void PlayMusic(string musicName, bool isReload)
        {
            if (!IsMusicOn)
            {
                if (debugLevel) { Debug.Log("[SoundManager.class] - Is Music Off : " + musicName); }
                return;
            }
            // SingleOrDefault throws if two clips share the name.
            AudioClip clipMusic = musics.SingleOrDefault(d => d.name == musicName);
            if (clipMusic == null)
            {
                return;
            }
            if (musicList.Count > 0 && isReload == false)
            {
                foreach (var audioSource in musicList)
                {
                    audioSource.Stop();
                }
            }

            // Sources are matched by GameObject name, which equals the name of the clip they were
            // created with.
            var musicConfig = musicList.SingleOrDefault(d => d.name == clipMusic.name);
            if (musicConfig != null)
            {
                // A track that is already playing is not restarted or re-volumed, and a stopped
                // one restarts at volumeMusic.
                if (!musicConfig.isPlaying)
                {
                    musicConfig.volume = volumeMusic;
                    musicConfig.Play();
                    musicConfig.loop = true;
                }
            }
            else
            {
                var objMusic = new GameObject(clipMusic.name);
                objMusic.AddComponent<AudioSource>();
                objMusic.transform.parent = transform;
                var soundConfig = objMusic.GetComponent<AudioSource>();
                soundConfig.clip = clipMusic;
                soundConfig.loop = true;
                soundConfig.volume = volumeMusic;
                soundConfig.Play();
                musicList.Add(soundConfig);
            }
        }

        public void StopMusic(string music)
        {
            if (musicList.Count > 0)
            {
                // music is matched against the source's object name, which is the clip name, and
                // unknown names do nothing.
                var audioSource = musicList.SingleOrDefault(d => d.name == music);
                if (audioSource != null)
                {
                    audioSource.Stop();
                }
            }
        }

        public void StopAllMusic()
        {
            if (musicList.Count > 0)
            {
                foreach (var audioSource in musicList)
                {
                    audioSource.Stop();
                }
            }
        }

        public void MusicOn()
        {
            PlayerPrefs.SetInt("music", 1);
        }

        public void MusicOff()
        {
            // Stopping first silences music at once, while MusicOn only sets the flag and starts
            // nothing.
            StopAllMusic();
            PlayerPrefs.SetInt("music", 0);
        }

        public bool IsMusicOn
        {
            get
            {
                return PlayerPrefs.GetInt("music") == 1;
            }
        }
        #endregion

        #region SOUND
        public void PlaySound(string soundName)
        {
            // Uses the volume field; the two-argument overload takes a per-call volume instead.
            PlaySound(soundName, Vector3.zero, volume);
        }

        public void PlaySound(string soundName, float volume)
        {
            PlaySound(soundName, Vector3.zero, volume);
        }

        public void PlaySound(string soundName, Vector3 position, float volume)
        {
            if (!IsSoundOn)
            {
                if (debugLevel) { Debug.Log("[SoundManager.class] - Is Sound Off : " + soundName); }
                return;
            }

            var clipSound = sounds.SingleOrDefault(d => d.name == soundName);
            // PlayClipAtPoint creates a temporary source at position, the world origin by default,
            // which Unity removes when the clip ends.
            AudioSource.PlayClipAtPoint(clipSound, position, volume);
        }

        public void SoundOn()
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        public void SoundOff()
        {
            PlayerPrefs.SetInt("sound", 0);
        }

        public bool IsSoundOn
        {
            get
            {
                return PlayerPrefs.GetInt("sound") == 1;
            }
        }
        #endregion
    }
}
