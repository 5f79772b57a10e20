// Stand-in for UnityEngine.Rendering's post-processing volume (URP): profiles and their effect settings are kept as values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public partial class Volume : Behaviour
    {
        public VolumeProfile sharedProfile;
        /// <summary>The volume's profile (the stand-in does not make a per-volume copy of the shared one).</summary>
        public VolumeProfile profile { get => sharedProfile; set => sharedProfile = value; }
    }

    public partial class VolumeProfile : Object
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();
        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            foreach (var c in components) if (c is T t) { component = t; return true; }
            component = null;
            return false;
        }
    }

    public partial class VolumeComponent : Object { }

    [Serializable]
    public partial class VolumeParameter<T>
    {
        [SerializeField] protected T m_Value;
        /// <summary>
        /// Unity's VolumeParameter also has an overrideState flag, which decides whether this value
        /// is applied when volumes blend; this stub has no such flag.
        /// </summary>
        public VolumeParameter(T value) { m_Value = value; }
        public virtual T value { get => m_Value; set => m_Value = value; }
    }

    [Serializable]
    public partial class ClampedFloatParameter : VolumeParameter<float>
    {
        public float min, max;
        public ClampedFloatParameter(float value, float min, float max) : base(value) { this.min = min; this.max = max; }
        public override float value { get => m_Value; set => m_Value = Mathf.Clamp(value, min, max); }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public sealed partial class Vignette : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter(0f, 0f, 1f);
        public ClampedFloatParameter smoothness = new ClampedFloatParameter(0.2f, 0.01f, 1f);
    }
}
