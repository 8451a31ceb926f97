using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace tp
{
public partial class OTPSend : MonoBehaviour
{
    private string randomNumber;
    public InputField txtVerOTP;

    // Start is called before the first frame update
    void Start()
    {
        // login is defined in another part of OTPSend.
        login();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Compares the typed text exactly, with no trimming, against randomNumber set elsewhere in
    /// this partial class.
    /// </summary>
    public void Verify()
    {
        if(txtVerOTP.text == randomNumber)
        {
            print("Yes");
        }

        else
        {
            print("wrong");
        }
    }
}
}
