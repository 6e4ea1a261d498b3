/*
 * Plays a looping background song through MediaPlayer and one-shot effects through an XACT engine,
 * wave bank and sound bank held in static fields. Load must run first: it builds the XACT objects
 * and loads the song once, and later calls reuse them. Update pumps the engine each frame,
 * AddSound picks a cue by type, and UnLoad disposes the XACT objects and clears the references so
 * the next Load rebuilds them.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Robot_Platformer.Helpers
{
    public static class SoundControl
    {
        private static Song backgroundMusic = null;
        private static AudioEngine audioEngine = null;
        private static WaveBank waveBank = null;
        private static SoundBank soundBank = null;

        private static Cue smallExplosion = null;
        private static Cue bigExplosion = null;
        private static Cue win = null;
        private static Cue hit = null;

        /// <summary>
        /// Handle to the XACT "Music" category; Load sets its volume to zero, so sounds in that
        /// category are silent while the MediaPlayer song plays.
        /// </summary>
        private static AudioCategory music;

        public static void Load(ContentManager content)
        {
            // A null content manager makes the whole call a no-op, with nothing created or played.
            if (content != null)
            {
                if (audioEngine == null)
                {
                    audioEngine = new AudioEngine("Content\\SOUND\\soundEffects.xgs");
                    waveBank = new WaveBank(audioEngine,
                        "Content\\SOUND\\Wave Bank.xwb");
                    soundBank = new SoundBank(audioEngine,
                        "Content\\SOUND\\Sound Bank.xsb");

                    music = audioEngine.GetCategory("Music");
                    music.SetVolume(0);
                }

                if (backgroundMusic == null)
                {
                    backgroundMusic = content.Load<Song>("SOUND/Lakeside");
                }

                // Runs on every Load, so a second call starts the song again even when nothing new
                // was loaded.
                MediaPlayer.Play(backgroundMusic);
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Volume = 1f;
            }
        }

        /// <summary>
        /// Read only by AddSound; turning it off blocks new effects but does not stop cues already
        /// playing or the song.
        /// </summary>
        public static bool soundOn = true;

        /// <summary>
        /// The XACT objects are disposed before their references are dropped; the song came from
        /// the ContentManager and is left to it.
        /// </summary>
        public static void UnLoad()
        {
            if (audioEngine != null)
            {
                soundBank.Dispose();
                waveBank.Dispose();
                audioEngine.Dispose();
            }
            audioEngine = null;
            waveBank = null;
            soundBank = null;
            backgroundMusic = null;
        }

        public static void Update()
        {
            // Skipped until Load has created the engine, and again after UnLoad clears it.
            if (audioEngine != null)
            {
                audioEngine.Update();
            }
        }

        public static void SetSoundVolume(float i)
        {
            // Changes only the MediaPlayer song volume, which runs from 0 to 1; XACT effects are
            // unaffected.
            MediaPlayer.Volume = i; 
        }

        public static void AddSound(soundType type)
        {
            if (soundOn)
            {
                switch (type)
                {
                    case soundType.BIG_EXPLOSION:
                        // Explosion and hit cues are fetched again only once the previous one has
                        // stopped, so a request while one still plays is dropped rather than
                        // layered.
                        if (bigExplosion == null || bigExplosion.IsStopped)
                        {
                            bigExplosion = soundBank.GetCue("big_ex_001");
                            bigExplosion.Play();
                        }
                        break;
                    case soundType.SMALL_EXPLOSION:
                        if (smallExplosion == null || smallExplosion.IsStopped)
                        {
                            smallExplosion = soundBank.GetCue("small_ex_001");
                            smallExplosion.Play();
                        }
                        break;
                    case soundType.HIT:
                        if (hit == null || hit.IsStopped)
                        {
                            hit = soundBank.GetCue("hit_001");
                            hit.Play();
                        }
                        break;
                    case soundType.WIN:
                        // The win cue has no such check, so each call plays a fresh cue even over
                        // one still sounding.
                        win = soundBank.GetCue("win_001");
                        win.Play();
                        break;                  
                }
            }
        }
    }
}
