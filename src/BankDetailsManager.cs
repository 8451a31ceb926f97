/*
 * Gathers bank account details from six input fields into a form. After an internet check, it
 * requires a non-negative USER_ID and a non-empty value in every field. It then adds the user id
 * and each field to a WWWForm, and adds the profile image as PNG bytes when one exists.
 */
using UnityEngine;
using UnityEngine.UI;
public class BankDetailsManager : MonoBehaviour
{
    public InputField bankNameInputField;
    public InputField bankCityInputField;
    public InputField branchNameInputField;
    public InputField accountNumberdInputField;
    public InputField ifscCodeInputField;
    public InputField swiftCodeInputField;

    public void OnClickUpdateBankDetails()
    {
        if (!WebServices.instance.IsInternetAvailable())
        {
            MainMenuController.instance.ShowMessage("Please make sure your internet connection is working fine");
            return;
        }

        // With a negative USER_ID the method ends here and shows no message.
        if (GlobalGameManager.USER_ID >= 0)
        {
            // Only empty strings are rejected; a field holding spaces passes this check.
            if (bankNameInputField.text.Length <= 0 || bankCityInputField.text.Length <= 0 || 
                branchNameInputField.text.Length <= 0 || accountNumberdInputField.text.Length <= 0 || 
                ifscCodeInputField.text.Length <= 0 || swiftCodeInputField.text.Length <= 0)
            {
                MainMenuController.instance.ShowMessage("Please fill all the field");
                return;
            }

            WWWForm form = new WWWForm();
            form.AddField("userId", GlobalGameManager.USER_ID);
            form.AddField("bankName", bankNameInputField.text);
            form.AddField("bankCity", bankCityInputField.text);
            form.AddField("branchName", branchNameInputField.text);
            form.AddField("accountNumber", accountNumberdInputField.text);
            form.AddField("ifscCode", ifscCodeInputField.text);
            form.AddField("swiftCode", swiftCodeInputField.text);

            if (GlobalGameManager.playerProfileImage != null)
            {
                // The PNG bytes come from the texture returned by Utility.DuplicateTexture, not
                // from playerProfileImage itself.
                var textureToSend = Utility.DuplicateTexture(GlobalGameManager.playerProfileImage);
                byte[] bytes = textureToSend.EncodeToPNG();
                form.AddBinaryData("file", bytes);
            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
