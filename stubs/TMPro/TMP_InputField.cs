// Stand-in for TMPro.TMP_InputField: text, caret and focus kept, label and placeholder updated, events fired as in Unity; keys come from EngineHost.Host.Type.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }

        [SerializeField] protected TMP_Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] protected string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] bool m_ReadOnly;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] SubmitEvent m_OnSubmit = new SubmitEvent();
        [SerializeField] SelectionEvent m_OnSelect = new SelectionEvent();
        [SerializeField] SelectionEvent m_OnDeselect = new SelectionEvent();
        [NonSerialized] bool focused, activateNext;
        [NonSerialized] int caret;

        public TMP_Text textComponent { get => m_TextComponent; set { m_TextComponent = value; UpdateLabel(); } }
        public Graphic placeholder { get => m_Placeholder; set { m_Placeholder = value; UpdateLabel(); } }
        public string text { get => m_Text; set => SetText(value, true); }
        public int caretPosition { get => caret; set => caret = Math.Clamp(value, 0, m_Text.Length); }
        public float pointSize
        {
            get => m_TextComponent != null ? m_TextComponent.fontSize : 0;
            set
            {
                if (m_TextComponent != null) m_TextComponent.fontSize = value;
                if (m_Placeholder is TMP_Text p) p.fontSize = value;
            }
        }
        public TMP_FontAsset fontAsset
        {
            get => m_TextComponent != null ? m_TextComponent.font : null;
            set
            {
                if (m_TextComponent != null) m_TextComponent.font = value;
                if (m_Placeholder is TMP_Text p) p.font = value;
            }
        }
        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public SubmitEvent onSubmit { get => m_OnSubmit; set => m_OnSubmit = value; }
        public SelectionEvent onSelect { get => m_OnSelect; set => m_OnSelect = value; }

        void SetText(string value, bool notify)
        {
            value ??= "";
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (value == m_Text) return;
            m_Text = value;
            caret = Math.Min(caret, m_Text.Length);
            UpdateLabel();
            if (notify) m_OnValueChanged.Invoke(m_Text);
        }
        void UpdateLabel()
        {
            if (m_TextComponent != null) m_TextComponent.text = m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
        }

        /// <summary>Focus arrives on the next LateUpdate, as in Unity.</summary>
        public void ActivateInputField()
        {
            if (m_TextComponent == null || !IsActive() || !IsInteractable()) return;
            activateNext = true;
        }
        public void DeactivateInputField()
        {
            activateNext = false;
            if (!focused) return;
            focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }
        protected virtual void LateUpdate()
        {
            if (!activateNext) return;
            activateNext = false;
            Focus();
        }
        void Focus()
        {
            if (focused) return;
            var es = EventSystem.current;
            if (es != null && es.currentSelectedGameObject != gameObject) es.SetSelectedGameObject(gameObject);
            activateNext = false;
            focused = true;
            // There is no text selection in this stub: focusing only moves the caret to the end,
            // whereas TMP by default selects the whole text on focus (onFocusSelectAll).
            caret = m_Text.Length;
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            m_OnSelect.Invoke(m_Text);
            ActivateInputField();
        }
        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
            m_OnDeselect.Invoke(m_Text);
        }
        protected override void OnEnable() { base.OnEnable(); UpdateLabel(); }
        protected override void OnDisable() { DeactivateInputField(); base.OnDisable(); }

        // ---------- keyboard (host) ----------
        internal void HostType(string s)
        {
            if (!IsActive() || !IsInteractable() || m_TextComponent == null) return;
            if (!focused) { Select(); Focus(); }
            if (m_ReadOnly) return;
            // Every character, '\n' included, is inserted as text. In TMP, Enter in a single-line
            // field ends editing and raises onSubmit; this stub has no such key handling and never
            // raises onSubmit.
            foreach (char c in s ?? "")
            {
                if (c == '\b')
                {
                    if (caret == 0) continue;
                    m_Text = m_Text.Remove(caret - 1, 1); caret--;
                }
                else
                {
                    if (m_CharacterLimit > 0 && m_Text.Length >= m_CharacterLimit) continue;
                    m_Text = m_Text.Insert(caret, c.ToString()); caret++;
                }
                UpdateLabel();
                m_OnValueChanged.Invoke(m_Text);
            }
        }
    }
}
