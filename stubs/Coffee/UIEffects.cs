// Stand-in for Coffee.UIEffects (UIEffect, UIShadow, UIGradient, UIShiny): effect settings kept on the component; nothing is drawn.
using UnityEngine;
using UnityEngine.EventSystems;

namespace Coffee.UIEffects
{
    /// <summary>Base of the mesh/material effects: a UI behaviour on a Graphic's object.</summary>
    public abstract class BaseMeshEffect : UIBehaviour
    {
    }

    /// <summary>Tone/colour effect (greyscale, sepia, pixelate...): effectFactor 0 shows the graphic unchanged, 1 fully affected.</summary>
    public class UIEffect : BaseMeshEffect
    {
        [SerializeField, Range(0, 1)] float m_EffectFactor = 1;
        [SerializeField, Range(0, 1)] float m_ColorFactor = 1;
        public float effectFactor { get => m_EffectFactor; set => m_EffectFactor = Mathf.Clamp01(value); }
        public float colorFactor { get => m_ColorFactor; set => m_ColorFactor = Mathf.Clamp01(value); }
    }

    public class UIShadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0, 0, 0, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1, -1);
        public Color effectColor { get => m_EffectColor; set => m_EffectColor = value; }
        public Vector2 effectDistance { get => m_EffectDistance; set => m_EffectDistance = value; }
    }

    public class UIGradient : BaseMeshEffect
    {
        [SerializeField, Range(-180, 180)] float m_Rotation;
        /// <summary>Gradient angle in degrees, kept within -180..180.</summary>
        public float rotation { get => m_Rotation; set => m_Rotation = Mathf.Clamp(value, -180, 180); }
    }

    public class UIShiny : BaseMeshEffect
    {
        [SerializeField, Range(0, 1)] float m_EffectFactor;
        /// <summary>Position of the shine across the graphic, 0..1.</summary>
        public float effectFactor { get => m_EffectFactor; set => m_EffectFactor = Mathf.Clamp01(value); }
    }
}
