// Stand-in for UnityEngine.Video (VideoPlayer, VideoClip): no picture is decoded; preparation and playback run on a simulated clock.
using System;
using System.Collections.Generic;
using EngineHost;

namespace UnityEngine.Video
{
    public sealed partial class VideoClip : Object
    {
        double lengthField, frameRateField;
        VideoClip() { }
        public double length => lengthField;
        public double frameRate => frameRateField;
        public ulong frameCount => (ulong)Math.Round(lengthField * frameRateField);
        internal static VideoClip Make(string name, double seconds, double fps) => new VideoClip { name = name, lengthField = seconds, frameRateField = fps };
    }

    public sealed partial class VideoPlayer : Behaviour, IEngineComponent
    {
        public delegate void EventHandler(VideoPlayer source);
        /// <summary>Raised once the clip is ready to play (the frame after Prepare or Play).</summary>
        public event EventHandler prepareCompleted;
        /// <summary>Raised when playback reaches the end of the clip, looping or not.</summary>
        public event EventHandler loopPointReached;

        VideoClip clipField;
        public bool playOnAwake = true;
        public bool isLooping;
        public float playbackSpeed = 1f;
        public RenderTexture targetTexture { get; set; }
        float[] directVolumes = { 1f };

        [NonSerialized] bool prepared, preparing, playing, paused;
        [NonSerialized] double position;

        /// <summary>Assigning another clip stops the player and drops its preparation.</summary>
        public VideoClip clip { get => clipField; set { if (ReferenceEquals(clipField, value)) return; Stop(); clipField = value; } }
        public bool isPrepared => prepared;
        /// <summary>True from Play until Pause, Stop or the end of a clip that does not loop (also while the first preparation runs).</summary>
        public bool isPlaying => playing && isActiveAndEnabled;
        public bool isPaused => paused;
        public double length => Object.Alive(clipField) ? clipField.length : 0;
        public ulong frameCount => Object.Alive(clipField) ? clipField.frameCount : 0;
        public float frameRate => Object.Alive(clipField) ? (float)clipField.frameRate : 0f;
        /// <summary>Playback position in seconds; setting it seeks, once the player is prepared (as in Unity, a seek before is lost).</summary>
        public double time { get => position; set { if (prepared) position = Math.Clamp(value, 0, length); } }
        /// <summary>Index of the current frame (-1 before the player is prepared); setting it seeks.</summary>
        public long frame
        {
            get => prepared ? (long)Math.Min(Math.Floor(position * frameRate + 1e-6), Math.Max(0, (double)frameCount - 1)) : -1;
            set { if (frameRate > 0) time = value / (double)frameRate; }
        }

        public void SetDirectAudioVolume(ushort trackIndex, float volume)
        {
            if (trackIndex >= directVolumes.Length) Array.Resize(ref directVolumes, trackIndex + 1);
            directVolumes[trackIndex] = Mathf.Clamp01(volume);
        }

        public void Prepare()
        {
            if (prepared || preparing || !Object.Alive(clipField)) return;
            preparing = true;
            Clock.Add(this);
        }
        public void Play()
        {
            if (!isActiveAndEnabled || !Object.Alive(clipField)) return;
            if (position >= length) position = 0;
            playing = true; paused = false;
            Prepare();
            Clock.Add(this);
        }
        public void Pause()
        {
            if (!Object.Alive(clipField)) return;
            Prepare();
            playing = false; paused = true;
        }
        /// <summary>Stops, rewinds to 0 and releases the preparation (Play or Prepare prepares again).</summary>
        public void Stop() { playing = paused = prepared = preparing = false; position = 0; }

        void IEngineComponent.OnEngineEnable() { if (playOnAwake && Object.Alive(clipField)) Play(); }
        void IEngineComponent.OnEngineDisable() => Stop();
        void IEngineComponent.OnEngineDestroy() { Stop(); Clock.players.Remove(this); }

        void Advance(float dt)
        {
            if (!isActiveAndEnabled) return;
            if (preparing)
            {
                preparing = false; prepared = true;
                prepareCompleted?.Invoke(this);
                return;
            }
            if (!playing || !prepared) return;
            position += dt * playbackSpeed;
            double len = length;
            if (position < len) return;
            if (isLooping && len > 0) position %= len;
            else { position = len; playing = false; }
            loopPointReached?.Invoke(this);
        }

        static class Clock
        {
            internal static readonly List<VideoPlayer> players = new List<VideoPlayer>();
            static Clock()
            {
                Engine.AddAfterUpdate(() =>
                {
                    foreach (var p in players.ToArray())
                    {
                        if (!Object.Alive(p)) { players.Remove(p); continue; }
                        Engine.Safe(() => p.Advance(Time.deltaTime));
                        if (!p.playing && !p.preparing) players.Remove(p);
                    }
                });
                Engine.AddReset(players.Clear);
            }
            internal static void Add(VideoPlayer p) { if (!players.Contains(p)) players.Add(p); }
        }
    }
}

namespace EngineHost
{
    public static partial class Host
    {
        /// <summary>Makes a video clip asset of the given length; frameCount = length * frameRate.</summary>
        public static UnityEngine.Video.VideoClip CreateVideoClip(string name, double lengthSeconds, double frameRate = 30) =>
            UnityEngine.Video.VideoClip.Make(name, lengthSeconds, frameRate);
    }
}
