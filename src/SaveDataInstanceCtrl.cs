/*
 * A lazily created singleton component that writes string values into PlayerPrefs.
 */
using UnityEngine;

public class SaveDataInstanceCtrl : MonoBehaviour
{
    private static SaveDataInstanceCtrl _instance;

    public static SaveDataInstanceCtrl instance
    {
        get
        {
            // Unity's null check is also true for a destroyed component, so a new GameObject is
            // built in that case too.
            if (SaveDataInstanceCtrl._instance == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.name = "SaveDataInstanceCtrl";
                gameObject.transform.position = Vector3.zero;
                SaveDataInstanceCtrl._instance = gameObject.AddComponent<SaveDataInstanceCtrl>();
            }
            return SaveDataInstanceCtrl._instance;
        }
    }

    public void SaveData(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
