using UnityEngine;

/// <summary>
/// Loads views from Resources: UI views under the "UiRoot" object, 3D views under "3DRoot"; each root
/// is found by name, or made when missing.
/// </summary>
public class ToolManager : Singleton<ToolManager>
{
    private ToolManager()
    {
    }

    public static ToolManager Self
    {
        get { return Instance; }
    }

    public GameObject LoadUi(string name)
    {
        return Load(name, "UiRoot");
    }

    public GameObject Load3Dobj(string name)
    {
        return Load(name, "3DRoot");
    }

    /// <summary>
    /// The copy keeps its local position and scale under the new parent and is named by its place
    /// there, so the shop's rows are 0, 1, 2 ... like the template row "0".
    /// </summary>
    public GameObject CloneObj(GameObject go, Transform parent)
    {
        GameObject clone = Object.Instantiate(go);
        clone.transform.SetParent(parent, false);
        clone.name = (parent.childCount - 1).ToString();
        return clone;
    }

    /// <summary>
    /// The instance is named after the view, e.g. "UiManager/UiCash" gives "UiCash".
    /// </summary>
    private GameObject Load(string name, string rootname)
    {
        GameObject root = GameObject.Find(rootname);
        if (root == null)
        {
            root = new GameObject(rootname);
        }
        GameObject go = Object.Instantiate(Resources.Load<GameObject>(name));
        go.transform.SetParent(root.transform, false);
        go.name = name.Substring(name.LastIndexOf('/') + 1);
        return go;
    }
}
