// Stand-in for the NGUI plug-in: UIEventListener, the per-object click hook (the host and tests click through onClick).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    [System.NonSerialized] public VoidDelegate onClick; // not copied to clones, as in Unity

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
