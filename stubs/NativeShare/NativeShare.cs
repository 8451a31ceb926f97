// Stand-in for the NativeShare plug-in (the platform share sheet). Not the plug-in's code; only what
// src/ calls. There is no share sheet here: Share() prints what would be shared.
using System.Collections.Generic;
using UnityEngine;

public partial class NativeShare
{
    string text = "";
    readonly List<string> targets = new List<string>();

    public NativeShare SetText(string text)
    {
        this.text = text ?? "";
        return this;
    }

    public NativeShare AddTarget(string androidPackageName, string androidClassName = null)
    {
        if (!string.IsNullOrEmpty(androidPackageName)) targets.Add(androidPackageName);
        return this;
    }

    public void Share()
    {
        Debug.Log("NativeShare: share \"" + text + "\"" + (targets.Count > 0 ? " to " + string.Join(", ", targets) : ""));
    }
}

namespace NativeShareNamespace
{
    // The plug-in keeps its platform callbacks in this namespace; src/ only names the namespace.
    public partial class NSShareResultCallbackAndroid
    {
    }
}
