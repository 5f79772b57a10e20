/*
 * Controls how one class banner looks and reacts as a UI button. Awake caches the texts, icon
 * effect and background image from fixed child positions. Hovering scales the banner with
 * LeanTween, and a press reports it to the manager and switches it to the selected look. Selection
 * turns off raycastTarget, which OnPointerExit checks so that a selected banner keeps its scale.
 * Deselection turns raycastTarget back on and restores the grey look.
 */
using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BannerData {
    public class BannerButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler {
        /// <summary>
        /// Background colour used while the banner is deselected.
        /// </summary>
        Color DarkGrey = new(.26f, .26f, .26f, 1);

        private TMP_Text schoolNameTMP;
        private TMP_Text schoolNickNameTMP;
        private UIEffect iconUIEffect;
        private RawImage bannerImage;

        public Color UserSelectedColor;
        [HideInInspector] public Texture UserCrest;

        [SerializeField] ClassBannersManager manager;

        public TMP_ColorGradient GreyGradient;
        public TMP_ColorGradient OrangeGradient;

        public void Awake() {
            // Relies on a fixed hierarchy: child 0 holds the icon UIEffect, its child 0 is the
            // school name text, and that text's child 0 is the nickname text.
            schoolNameTMP = transform.GetChild(0).GetChild(0).GetComponent<TMP_Text>();
            schoolNickNameTMP = schoolNameTMP.transform.GetChild(0).GetComponent<TMP_Text>();
            iconUIEffect = transform.GetChild(0).GetComponent<UIEffect>();
            bannerImage = GetComponent<RawImage>();
        }

        // recevie the banner style from the class banner controller
        public void ReceiveDetails(ClassBannersManager _manager, Color _userSelectedColor, bool _setColor = false) {
            manager = _manager;
            UserSelectedColor = _userSelectedColor;
            // Without the flag the colour is only stored, and BannerSelected or SetBannerColor
            // applies it later.
            if (_setColor) {
                bannerImage.color = UserSelectedColor;
            }
        }

        public void OnPointerDown(PointerEventData eventData) {
            // The manager is told before this banner changes its own look. The manager field must
            // already be set, by ReceiveDetails or in the inspector.
            manager.BannerSelected(this);
            BannerSelected();
        }

        internal void BannerSelected() {
            // Cancels any hover tween still running, so it cannot overwrite the scale reset below.
            LeanTween.cancel(gameObject);
            transform.localScale = Vector3.one;
            schoolNameTMP.colorGradientPreset = OrangeGradient;
            schoolNickNameTMP.colorGradientPreset = OrangeGradient;
            // Set to 0 here and to 1 in BannerDeselected, which turns the icon effect off when
            // selected and on when deselected.
            iconUIEffect.effectFactor = 0;
            bannerImage.color = UserSelectedColor;
            // With raycasts off, the banner gets no more pointer events, and OnPointerExit skips
            // its shrink.
            bannerImage.raycastTarget = false;
        }

        public void BannerDeselected() {
            LeanTween.cancel(gameObject);
            // Turned back on before calling OnPointerExit(null), so that call passes its check and
            // tweens the scale back to one. Passing null is fine because eventData is unused.
            bannerImage.raycastTarget = true;
            OnPointerExit(null);
            schoolNameTMP.colorGradientPreset = GreyGradient;
            schoolNickNameTMP.colorGradientPreset = GreyGradient;
            iconUIEffect.effectFactor = 1;
            bannerImage.color = DarkGrey;
        }

        public void OnPointerEnter(PointerEventData eventData) {
            LeanTween.cancel(gameObject);
            // Stretches the banner to 110% height over 0.2 s with an elastic ease.
            LeanTween.scale(gameObject, new Vector3(1, 1.1f, 1), .2f).setEaseOutElastic();
        }

        public void OnPointerExit(PointerEventData eventData) {
            // Runs only while raycasts are on, so a selected banner is left alone.
            if (bannerImage.raycastTarget) {
                LeanTween.cancel(gameObject);
                LeanTween.scale(gameObject, Vector3.one, .1f);
            }
        }

        internal void SetBannerColor() {
            bannerImage.color = UserSelectedColor;
        }
    }
}
