// Stand-in for the SSTools plug-in (Android toast messages). Not the plug-in's code; only what src/
// calls. The toast is written to the log.
using UnityEngine;

public partial class SSTools
{
    public enum Position { bottom }
    public enum Time { oneSecond }

    public static void ShowMessage(string msg, Position position, Time time)
    {
        Debug.Log("Toast: " + msg);
    }
}
