/*
 * Draws a centred immediate-mode modal window asking for microphone access while windowOpen is
 * true. Yes requests the Android microphone permission, and either button clears windowOpen, so
 * the dialog stops drawing for the rest of this component's lifetime.
 */
using UnityEngine;
using UnityEngine.Android;

public class PermissionsRationaleDialog : MonoBehaviour
{
    private bool windowOpen = true;
    private const int kDialogWidth = 300;
    private const int kDialogHeight = 100;

    void DoMyWindow(int windowID)
    {
        GUI.Label(new Rect(10, 20, kDialogWidth - 20, kDialogHeight - 50), "Please let me use the microphone.");
        if (GUI.Button(new Rect(10, 70, 100, 20), "No")) windowOpen = false;
        if (GUI.Button(new Rect(kDialogWidth - 110, kDialogHeight - 30, 100, 20), "Yes"))
        {
            Permission.RequestUserPermission(Permission.Microphone);
            windowOpen = false;
        }
    }

    void OnGUI()
    {
        if (windowOpen)
        {
            // Centred using integer maths: on a 1920 by 1080 screen, the window starts at x 810, y
            // 490.
            Rect windowRect = new Rect(Screen.width / 2 - kDialogWidth / 2, Screen.height / 2 - kDialogHeight / 2, kDialogWidth, kDialogHeight);
            GUI.ModalWindow(0, windowRect, DoMyWindow, "Permissions Request Dialog");
        }
    }
}
