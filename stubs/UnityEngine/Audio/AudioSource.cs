// Stand-in for UnityEngine.AudioSource: nothing is heard; a simulated clock moves each playing source's time on every frame.
using System;
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine
{
    public sealed partial class AudioSource : Behaviour, IEngineComponent
    {
        AudioClip clipField;
        float volumeField = 1f, pitchField = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        [NonSerialized] bool playing, paused, seeked;
        [NonSerialized] float position, delay;
        [NonSerialized] readonly List<(AudioClip clip, float left)> oneShots = new List<(AudioClip, float)>();

        /// <summary>Assigning another clip stops the source and rewinds it.</summary>
        public AudioClip clip
        {
            get => clipField;
            set { if (ReferenceEquals(clipField, value)) return; playing = paused = false; position = delay = 0; clipField = value; }
        }
        public float volume { get => volumeField; set => volumeField = Mathf.Clamp01(value); }
        public float pitch { get => pitchField; set => pitchField = Mathf.Clamp(value, -3f, 3f); }
        /// <summary>True while the clip or a one-shot plays (not while paused).</summary>
        public bool isPlaying => isActiveAndEnabled && ((playing && !paused) || (oneShots.Count > 0 && !paused));
        public float time
        {
            get => Object.Alive(clipField) ? position : 0f;
            set { if (!Object.Alive(clipField)) return; position = Mathf.Clamp(value, 0f, clipField.length); seeked = true; }
        }

        /// <summary>Starts the clip from its current time; a source already playing starts over unless its time was just set.</summary>
        public void Play() => Start(0f);
        public void PlayDelayed(float delaySeconds) => Start(Math.Max(0f, delaySeconds));
        void Start(float wait)
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            if (!Object.Alive(clipField)) return;
            if (playing && !paused && !seeked) position = 0f;
            if (position >= clipField.length) position = 0f;
            playing = true; paused = false; seeked = false; delay = wait;
            Clock.Add(this);
        }
        public void Pause() { if (playing || oneShots.Count > 0) paused = true; }
        public void Stop() { playing = paused = seeked = false; position = delay = 0f; oneShots.Clear(); }

        /// <summary>Plays a clip over whatever the source plays, without changing clip; Host.PlayedOneShots records it.</summary>
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!Object.Alive(clip)) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            Host.PlayedOneShots.Add((this, clip, volumeScale));
            oneShots.Add((clip, clip.length));
            Clock.Add(this);
        }

        void IEngineComponent.OnEngineEnable() { if (playOnAwake && Object.Alive(clipField)) Play(); }
        void IEngineComponent.OnEngineDisable() => Stop();
        void IEngineComponent.OnEngineDestroy() { Stop(); Clock.sources.Remove(this); }

        /// <summary>Advances by real (unscaled) frame time times pitch: Unity's audio does not follow Time.timeScale.</summary>
        void Advance(float dt)
        {
            seeked = false;
            if (paused || !isActiveAndEnabled) return;
            float step = dt * pitchField;
            for (int i = oneShots.Count - 1; i >= 0; i--)
            {
                var (c, left) = oneShots[i];
                left -= Math.Abs(step);
                if (left <= 0f) oneShots.RemoveAt(i); else oneShots[i] = (c, left);
            }
            if (!playing) return;
            if (delay > 0f) { delay -= dt; if (delay > 0f) return; step = -delay * pitchField; delay = 0f; }
            float len = Object.Alive(clipField) ? clipField.length : 0f;
            position += step;
            if (position >= len || position < 0f)
            {
                if (loop && len > 0f) position = ((position % len) + len) % len;
                else { playing = false; position = 0f; }
            }
        }

        static class Clock
        {
            internal static readonly List<AudioSource> sources = new List<AudioSource>();
            static Clock()
            {
                Engine.AddAfterUpdate(() =>
                {
                    // Position moves only here, once per frame after updates, so time reads the
                    // same throughout a frame and steps in frame-sized jumps; Unity's time follows
                    // the actual audio playback position.
                    float dt = Time.unscaledDeltaTime;
                    foreach (var s in sources.ToArray())
                    {
                        if (!Object.Alive(s)) { sources.Remove(s); continue; }
                        s.Advance(dt);
                        if (!s.playing && s.oneShots.Count == 0) sources.Remove(s);
                    }
                });
                Engine.AddReset(() => { sources.Clear(); Host.PlayedOneShots.Clear(); });
            }
            internal static void Add(AudioSource s) { if (!sources.Contains(s)) sources.Add(s); }
        }
    }
}

namespace EngineHost
{
    public static partial class Host
    {
        /// <summary>Every AudioSource.PlayOneShot call, in order (source, clip, volume scale); cleared by Reset.</summary>
        public static readonly List<(UnityEngine.AudioSource source, UnityEngine.AudioClip clip, float volumeScale)> PlayedOneShots =
            new List<(UnityEngine.AudioSource, UnityEngine.AudioClip, float)>();
    }
}
