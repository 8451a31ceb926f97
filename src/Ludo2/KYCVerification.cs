/*
 * Runs a step-by-step identity check for either an Aadhaar or a PAN card. The user enters the ID
 * number, then the name, then chooses camera or gallery, captures the card image (two sides for
 * Aadhaar), reviews a preview and submits. ShowScreen switches steps by activating the screens
 * element at the KYCScreen index and calling that step's Init method, while the public On...
 * handlers read input and move to the next step. Progress is kept in fields (idNumber, idName,
 * isEnteringName, adharImgIndex and the captured textures), and images are stored in an AddKycData
 * object as base64 PNG. That object is sent as JSON through WebServices, and OnEnable restarts the
 * whole flow through Init each time the object is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using NativeGalleryNamespace;

namespace Ludo2
{
    public class KYCVerification : MonoBehaviour
    {
        /// <summary>
        /// OnSelectID casts an int to this enum, so 0 selects Aadhaar and 1 selects PAN.
        /// </summary>
        public enum IDType
        {
            Aadhaar = 0,
            PAN = 1,
        }

        /// <summary>
        /// Each value is also an index into screens, so the order of that array must match this
        /// enum.
        /// </summary>
        enum KYCScreen
        {
            SelectID = 0,
            FieldPopup = 1,
            CaptureType = 2,
            CaptureScreen = 3,
            Preview = 4,
        }

        public IDType idType;

        public GameObject[] screens;

        [Header("Field Popup...")]
        public Text fieldHeading;
        public InputField fieldInput;
        /// <summary>
        /// The field popup is used twice: false while the ID number is asked for, true once the
        /// number is accepted and the name is asked for.
        /// </summary>
        public bool isEnteringName;

        [Header("Capture Screen...")]
        public Text captureHeading;
        public Text captureBtText;
        public RawImage capturedImage;
        public GameObject hideCapture;
        public Button continueButton;


        [Header("Preview Screen...")]
        public Text previewIDNumber;
        public Text previewIDName;
        public Text previewIDLabel;
        public Text photoLabelText;
        public RawImage front;
        public RawImage back;

        string idNumber, idName;

        public Image img;

        private string imageName;

        public bool useCamera;

        /// <summary>
        /// Aadhaar image step: 0 means the front side and 1 the back; OnClickOnContinue increments
        /// it and moves to the preview once it exceeds 1.
        /// </summary>
        [SerializeField] private int adharImgIndex;
        [SerializeField] private int fieldEnterIndex;

        /// <summary>
        /// Filled either by WebCamera.TakePic or by the gallery callback, then read when encoding
        /// in OnClickOnContinue and when filling the preview.
        /// </summary>
        private Texture2D adharFrontTex;
        private Texture2D adharBackTex;
        private Texture2D panTex;

        /// <summary>
        /// Request body built up over the steps; Init recreates it so images from an earlier pass
        /// are not carried over.
        /// </summary>
        private AddKycData updateKYCData;

        private PlayerPersonalDetails playerPersonalDetails;

        /// <summary>
        /// These keys are passed to the gallery loader and matched again in
        /// OnImageLoadedFromGallary to decide which texture receives the picked image.
        /// </summary>
        private const string ADHAR_FRONT = "aadhaar_front";
        private const string ADHAR_BACK = "aadhaar_back";
        private  const string PAN_FRONT = "pan_front";

        public static KYCVerification instance;

        private void Awake()
        {
            instance = this;
        }

        void Start()
        {

        }

        /// <summary>
        /// The details must be fetched before Init, which reads mobileNo from them.
        /// </summary>
        private void OnEnable()
        {
            playerPersonalDetails = GlobalGameManager.instance.GetPlayerPersonalDetails();
            Init();
        }

        /// <summary>
        /// isEnteringName must be reset before OnSelectID, because that call builds the field popup
        /// and reads the flag to choose between number and name prompts.
        /// </summary>
        void Init()
        {
            idNumber = "";
            idName = "";
            adharImgIndex = 0;
            isEnteringName = false;
            OnSelectID(GlobalGameManager.instance.selectId);
            updateKYCData = new AddKycData();
            // A null userId is stored as an empty string.
            updateKYCData.userId = GlobalGameManager.instance.GetPlayerPersonalDetails().userId ?? "";
            updateKYCData.mobile = playerPersonalDetails.mobileNo;
        }

        /// <summary>
        /// Only the screen whose index equals the enum value stays active; for example, CaptureType
        /// (2) shows screens[2] and hides every other element.
        /// </summary>
        private void ShowScreen(KYCScreen type)
        {
            for (int i = 0; i < screens.Length; i++)
                screens[i].SetActive(i == (int)type);

            // Stops the camera whenever another step is shown, so it does not keep running behind
            // popups or the preview; the null check covers the time before WebCamera has run
            // Start.
            if (type != KYCScreen.CaptureScreen && WebCamera.instance != null)
                WebCamera.instance.StopCamera();

            switch (type)
            {
                case KYCScreen.FieldPopup:
                    InitFieldPopup(idType);
                    break;

                case KYCScreen.CaptureType:
                    // The heading is found by the child name "Heading", so renaming that child
                    // breaks this lookup.
                    screens[(int)type].transform.Find("Heading").GetComponent<Text>().text = "Choose how to submit your " + idType.ToString() + " card";
                    break;

                case KYCScreen.CaptureScreen:
                    InitCaptureScreen(idType);
                    break;

                case KYCScreen.Preview:
                    InitPreviewScreen(idType);
                    break;
            }
        }

        private void InitFieldPopup(IDType type)
        {
            fieldInput.text = "";

            if(isEnteringName)
            {
                fieldHeading.text = (type == IDType.Aadhaar ? "Please enter your name as shown on your Aadhaar Card" : "Please enter your name as shown on your PAN Card");
                fieldInput.contentType = InputField.ContentType.Standard;
                fieldInput.placeholder.GetComponent<Text>().text = "Enter Name";
            }
            else
            {
                fieldHeading.text = (type == IDType.Aadhaar ? "Please Enter Your 12 Digit Aadhaar Number" : "Please Enter Your PAN Number");
                // An Aadhaar number accepts digits only, while a PAN accepts letters and digits.
                fieldInput.contentType = (type == IDType.Aadhaar ? InputField.ContentType.IntegerNumber : InputField.ContentType.Alphanumeric);
                fieldInput.placeholder.GetComponent<Text>().text = "Enter ID Number";
            }
            
        }

        private void InitCaptureScreen(IDType type)
        {
            // Clears the image, shows the cover and disables continue until a picture arrives from
            // OnClickOnCapture or the gallery callback.
            capturedImage.texture = null;
            hideCapture.SetActive(true);
            continueButton.interactable = false;

            if (useCamera)
            {
                captureBtText.text = "Capture New Image";
                screens[(int)KYCScreen.CaptureScreen].transform.Find("Camera/Preview").gameObject.SetActive(true);

                // The camera is started only for the front side; when moving on to the back side,
                // ShowScreen targets this same screen and so leaves the camera running.
                if(adharImgIndex == 0)
                {
                    WebCamera.instance.StartCamera();
                }
            }
            else
            {
                captureBtText.text = "Upload New Image";
                screens[(int)KYCScreen.CaptureScreen].transform.Find("Camera/Preview").gameObject.SetActive(false);
            }

            
            switch (type)
            {
                case IDType.Aadhaar:
                    // For example, camera mode with adharImgIndex 1 gives "Capture back side of
                    // your Aadhaar Card".
                    captureHeading.text = (useCamera ? "Capture " : "Upload ") + (adharImgIndex == 0 ? "front " : "back ") + "side of your Aadhaar Card";
                    break;

                case IDType.PAN:
                    captureHeading.text = (useCamera ? "Capture " : "Upload ") + "front side of your PAN Card";
                    break;
            }
        }

        private void InitPreviewScreen(IDType type)
        {
            previewIDNumber.text = idNumber;
            previewIDName.text = idName;
            previewIDLabel.text = (type == IDType.Aadhaar ? "Aadhaar No. :-" : "PAN No. :-");
            photoLabelText.text = (type == IDType.Aadhaar ? "Aadhaar Front :-" : "PAN Frontl");
            // The back photo slot is shown only for Aadhaar, since PAN has a single image.
            screens[(int)KYCScreen.Preview].transform.Find("Photos/Back").gameObject.SetActive(type == IDType.Aadhaar);
            if (type == IDType.Aadhaar)
            {
                front.texture = adharFrontTex;
                back.texture = adharBackTex;
            }
            else
            {
                front.texture = panTex;
            }
        }

        public void OnSelectID(int id = 0)
        {
            idType = (IDType)id;
            ShowScreen(KYCScreen.FieldPopup);
        }

        /// <summary>
        /// Runs twice per flow. The first call checks the number with Utility, stores it and
        /// reopens the popup in name mode; the second accepts any non-empty name and opens the
        /// capture-type choice. On invalid input it shows a message and stays on the popup.
        /// </summary>
        public void OnFieldSubmit()
        {
            bool success = false;

            if (isEnteringName == true)
            {
                success = (fieldInput.text.Length > 0);
            }
            else
            {
                success = (idType == IDType.Aadhaar ? Utility.IsValidAdharNo(fieldInput.text) : Utility.IsValidPanNo(fieldInput.text));
            }


            if (success == false)
            {
                if (isEnteringName)
                {
                    MainMenuController.instance.ShowMessage("Please enter valid name.", null, "OK");
                }
                else
                {
                    MainMenuController.instance.ShowMessage("Please enter valid " + idType.ToString() + " number.", null, "OK");
                }
                return;
            }

            if (isEnteringName == true)
            {
                idName = fieldInput.text;
                ShowScreen(KYCScreen.CaptureType);
            }
            else
            {
                idNumber = fieldInput.text;
                // Set before ShowScreen so that InitFieldPopup builds the name prompt rather than
                // the number prompt.
                isEnteringName = true;
                ShowScreen(KYCScreen.FieldPopup);
            }
        }

        public void OnSelectCaptureType(bool isCamera)
        {
            useCamera = isCamera;
            ShowScreen(KYCScreen.CaptureScreen);
        }

        /// <summary>
        /// With the camera, TakePic returns the texture at once and the preview is updated at the
        /// end of this method. With the gallery, the texture arrives later in
        /// OnImageLoadedFromGallary, which updates the preview itself, so the final block only runs
        /// in camera mode.
        /// </summary>
        public void OnClickOnCapture()
        {
            Texture2D tempTex = null;

            switch (idType)
            {
                case IDType.Aadhaar:
                    if(adharImgIndex == 0)
                    {
                        if (useCamera)
                        {
                            WebCamera.instance.TakePic(out adharFrontTex);
                            tempTex = adharFrontTex;
                        }
                        else
                        {
                            LoadImageFromGallery(ADHAR_FRONT);
                        }
                            
                    }
                    else
                    {
                        if (useCamera)
                        {
                            WebCamera.instance.TakePic(out adharBackTex);
                            tempTex = adharBackTex;
                        }
                        else
                        {
                            LoadImageFromGallery(ADHAR_BACK);
                        }
                            
                    }
                    break;

                case IDType.PAN:
                    if (useCamera)
                    {
                        WebCamera.instance.TakePic(out panTex);
                        tempTex = panTex;
                    }
                    else
                    {
                        LoadImageFromGallery(PAN_FRONT);
                    }
                       
                    break;
            }

            if (useCamera)
            {
                capturedImage.texture = tempTex;
                continueButton.interactable = true;
                hideCapture.SetActive(false);
            }
        }

        /// <summary>
        /// Encodes the current side's texture as base64 PNG into the request. For Aadhaar, index 0
        /// stores the front and becomes 1, reopening the capture screen for the back; index 1
        /// stores the back and becomes 2, which opens the preview.
        /// </summary>
        public void OnClickOnContinue()
        {


            switch (idType)
            {
                case IDType.Aadhaar:
                    if (adharImgIndex == 0)
                    {
                        updateKYCData.aadharFrontImg = System.Convert.ToBase64String(adharFrontTex.EncodeToPNG());
                    }

                    else
                    {
                        updateKYCData.aadharBackImg = System.Convert.ToBase64String(adharBackTex.EncodeToPNG());
                    }
                    adharImgIndex++;

                    if (adharImgIndex > 1) ShowScreen(KYCScreen.Preview);
                    else ShowScreen(KYCScreen.CaptureScreen);

                    Debug.LogError(adharImgIndex);

                    break;

                case IDType.PAN:
                    updateKYCData.panImg = System.Convert.ToBase64String(panTex.EncodeToPNG());
                    ShowScreen(KYCScreen.Preview);
                    break;
            }
        }

        /// <summary>
        /// Copies the name and number into the Aadhaar or PAN fields according to idType,
        /// serializes the whole object with LitJson and sends it. The loading screen stays until
        /// OnServerResponseFound removes it.
        /// </summary>
        public void OnSubmitDetails()
        {
            if (idType == IDType.Aadhaar)
            {
                updateKYCData.aadharUserName = idName;
                updateKYCData.aadharNo = idNumber;
            }

            else
            {
                updateKYCData.panUserName = idName;
                updateKYCData.panNo = idNumber;
            }
                

            string jsonString = JsonMapper.ToJson(updateKYCData);


            MainMenuController.instance.ShowScreen(MainMenuScreens.LoadingScreen);

            Debug.Log(GameConstant.GAME_URLS[9]);

            WebServices.instance.SendRequest(RequestType.SetKycDetails, jsonString, true, true, OnServerResponseFound);
        }

        
        public void OnClickOnClose()
        {
            KYCScreenScript.instance.showEditAadharPanScreen(false);
        }

        /// <summary>
        /// Handles three outcomes. With a non-empty errorMessage it removes the loading screen and
        /// shows the message only when isShowErrorMessage is true. With an empty response it shows
        /// a generic message. A SetKycDetails reply shows the server's "message" text and closes
        /// the KYC screen when that dialog's callback runs.
        /// </summary>
        public void OnServerResponseFound(RequestType requestCode, string serverResponse, bool isShowErrorMessage, string errorMessage)
        {
            if(string.IsNullOrEmpty(errorMessage) == false)
            {
                if(isShowErrorMessage == true)
                {
                    if(string.IsNullOrEmpty(errorMessage) == true)
                        errorMessage = "Server response not found.";
                    MainMenuController.instance.ShowMessage(errorMessage);
                }
                MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
            }
            else
            {
                if(string.IsNullOrEmpty(serverResponse) == true)
                {
                    MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                    MainMenuController.instance.ShowMessage("Server response not found.");
                }
                else
                {
                    if(requestCode == RequestType.SetKycDetails)
                    {
                        MainMenuController.instance.DestroyScreen(MainMenuScreens.LoadingScreen);
                        // The reply is expected to be a JSON object with a "message" key.
                        JsonData response = JsonMapper.ToObject(serverResponse);
                        MainMenuController.instance.ShowMessage(response["message"].ToString(), () =>
                        {
                            OnClickOnClose();
                        });
                    }
                    else
                    {
                        Debug.LogError("Unhandled Server response "+requestCode);
                    }
                }
            }
        }

        /// <summary>
        /// Uses imageName, set by LoadImageFromGallery, to route the picked sprite's texture to the
        /// Aadhaar front, Aadhaar back or PAN slot, then enables continue.
        /// </summary>
        public void OnImageLoadedFromGallary(Sprite loadedImage)
        {
            Sprite tempSprite = loadedImage;

            Debug.LogError("imageName = " + imageName);
            capturedImage.texture = tempSprite.texture;

            switch (imageName)
            {
                case ADHAR_FRONT:
                    adharFrontTex = tempSprite.texture;
                    break;

                case ADHAR_BACK:
                    adharBackTex = tempSprite.texture;
                    break;

                case PAN_FRONT:
                    panTex = tempSprite.texture;
                    break;

                default:
                    Debug.LogError("Un hnadled image name   --->  " + imageName);
                    break;
            }
            continueButton.interactable = true;
            hideCapture.SetActive(false);
        }

        private void LoadImageFromGallery(string name)
        {
            // Stored before the request because the callback reads it later; only the most recent
            // request's name is kept.
            imageName = name;
            NativeFunctionalityIntegration.SharedInstance.LoadImageFromGallary((Sprite downloadedSprite) =>
            {
                OnImageLoadedFromGallary(downloadedSprite);
            },name);
        }
    }
}
