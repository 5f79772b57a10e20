using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BannerData {
    public class ClassBannerCreator : MonoBehaviour {
        private enum PanelModes { CreateMode, EditMode }

        PanelModes PanelMode;

        public ClassBannersManager manager;
        public GameObject BannerBoxPrefab;
        private GameObject SubjectBanner;
        public Transform BannerPos;

        private UIEffect iconEffect;
        private ClassPostItController bannerController;
        private BannerButton bannerButton;

        // stored info on the class
        private int userSelectedCrest_Index = -1, userSelectedColor_Index = -1;
        private string userSetNickname;

        // Panel GameObjects
        public GameObject OkButton;
        public GameObject CancelButton;

        // Colors
        public TMP_ColorGradient GrayGradient;
        public TMP_ColorGradient OrangeGradient;
        TMP_Text[] TMPs;

        // upon entering a string in the text field
        public TMP_InputField inputField;

        // banner container
        public Transform BannerContainer;

        // might get called by code, revert back
        [HideInInspector] public bool inputFieldChangedByCode = false;

        // edit the selected banner, and avoid creating a new one
        public void SetupExistingBanner(GameObject _selectedBannerForEditing, BannerDetails _bannerDetails) {
            // Editing starts from a complete banner, so OK is shown straight away, unlike create
            // mode.
            OkButton.SetActive(true);
            CancelButton.SetActive(true);

            PanelMode = PanelModes.EditMode;

            SubjectBanner = _selectedBannerForEditing;
            // The banner is moved out of the container into the preview spot; OK or Cancel puts it
            // back.
            SubjectBanner.transform.SetParent(BannerPos);

            // Must run before the scale reset below, because it sets bannerButton for this banner.
            BannerAdjustments();

            bannerButton.transform.localScale = Vector3.one;
            (SubjectBanner.transform as RectTransform).anchoredPosition = Vector2.zero;

            // read in latest class info from controller
            userSelectedCrest_Index = _bannerDetails.UserSelectedCrestIconIndex;
            userSelectedColor_Index = _bannerDetails.UserSelectedBannerColorIndex;
            userSetNickname = _bannerDetails.Nickname;

            // Raises the flag so the value-changed handler ignores this assignment and does not
            // write it back to the banner.
            inputFieldChangedByCode = true;
            inputField.text = userSetNickname;
            inputFieldChangedByCode = false;
        }

        public void InstantiateThePrefabBanner() {
            // reset selections and input fields
            userSelectedCrest_Index = userSelectedColor_Index = -1;
            userSetNickname = null;
            inputFieldChangedByCode = true;
            inputField.text = string.Empty;
            inputFieldChangedByCode = false;
            OkButton.SetActive(false);


            // back button in first instance of class creation is pointless
            if (manager.AllTheExistingBanners.Count == 0) {
                CancelButton.SetActive(false);
            } else {
                CancelButton.SetActive(true);
            }


            PanelMode = PanelModes.CreateMode;

            // instantiate prefab
            SubjectBanner = Instantiate(BannerBoxPrefab, BannerPos);
            BannerAdjustments();
        }

        //do this on instantiation and setting
        void BannerAdjustments() {
            SubjectBanner.transform.localScale = Vector3.one * 1f;
            SubjectBanner.transform.position = BannerPos.position;

            bannerButton = SubjectBanner.GetComponentInChildren<BannerButton>();
            // Child 0's image must not catch raycasts, so the preview does not react to hover or
            // clicks while editing.
            SubjectBanner.transform.GetChild(0).GetComponent<RawImage>().raycastTarget = false;

            // reset effects and orange gradient
            iconEffect = SubjectBanner.transform.GetChild(0).GetChild(0).GetComponent<UIEffect>();
            iconEffect.effectFactor = 0;

            TMPs = SubjectBanner.GetComponentsInChildren<TMP_Text>();
            for (int i = 0; i < TMPs.Length; i++) {
                TMPs[i].colorGradientPreset = OrangeGradient;
            }

            bannerController = SubjectBanner.GetComponent<ClassPostItController>();
        }


        // updates or creates banner 
        internal void CrestIconPressed(int _index, int _buttonType) {
            // crest pressed
            if (_buttonType == 0) {
                userSelectedCrest_Index = _index;
                // Passing null leaves the nickname as it is and changes only the crest.
                bannerController.SetUpBanner(manager.CrestIcons[_index], null);
            }
            // color pressed
            else {
                userSelectedColor_Index = _index;

                // The true flag paints the preview with the new colour straight away.
                bannerButton.ReceiveDetails(manager, manager.BannerColors[_index], true);
            }

            if (userSelectedCrest_Index != -1 && userSelectedColor_Index != -1) {
                OkButton.SetActive(true);
            }
        }

        // reads the input field any time it's changed
        public void InputFieldForNicknameUpdated() {
            if (inputFieldChangedByCode) {
                return;
            }

            userSetNickname = inputField.text;

            // Passing null leaves the crest as it is and updates only the nickname.
            bannerController.SetUpBanner(null, userSetNickname);
        }

        // stores details in the class controller
        public void OKButtonPressed() {
            // The true argument keeps the world position while the banner goes back into the
            // container.
            SubjectBanner.transform.SetParent(BannerContainer, true);

            if (PanelMode == PanelModes.CreateMode) {
                // The nickname can still be null here if the field was never changed in create
                // mode.
                manager.CreateNewSchoolClass(userSelectedCrest_Index, userSelectedColor_Index, userSetNickname);
            } else {
                manager.EditSchoolClass(userSelectedCrest_Index, userSelectedColor_Index, userSetNickname);
            }
            gameObject.SetActive(false);
        }

        // destroy if user is pressing cancel from add new
        // put back in old position if they cancel edit
        public void CancelButtonPressed() {
            if (PanelMode == PanelModes.CreateMode) {
                // In create mode the banner was made only for the preview, so it is destroyed
                // rather than returned to the container.
                Destroy(SubjectBanner);
                manager.SetButtons();
            } else {
                SubjectBanner.transform.SetParent(BannerContainer, true);
                manager.RevertTheLastSelectedBanner();
            }

            gameObject.SetActive(false);
        }
    }
}
