// Stand-in for the InAppBrowser plug-in (a web view over the app). Not the plug-in's code; only what
// src/ calls. Nothing is shown: the URL is printed as Application.OpenURL does, so no browser is
// ever open (and a payment page never pays).
using UnityEngine;

public static partial class InAppBrowser
{
    public static void OpenURL(string URL)
    {
        Application.OpenURL(URL);
    }

    public static bool IsInAppBrowserOpened()
    {
        return false;
    }
}
