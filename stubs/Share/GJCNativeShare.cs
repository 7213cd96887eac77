// Stand-in for the GJC native share plug-in: logs the share and reports success.
using System;
using UnityEngine;

public class GJCNativeShare
{
    public static readonly GJCNativeShare Instance = new GJCNativeShare();
    public Action<string> onShareSuccess, onShareCancel;

    public void NativeShare(string url, string imagePath)
    {
        Debug.Log("[Share] " + url + " image " + imagePath);
        Engine.After(0f, () => onShareSuccess?.Invoke("native"));
    }
}
