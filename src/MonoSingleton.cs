/*
 * Gives each MonoBehaviour subclass T one lazily found instance. Instance first searches the scene
 * for an existing T. Only if none exists does it add T to a GameObject named after T and keep that
 * object across scene loads.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                // With more than one T present, it logs and returns whichever one FindObjectOfType
                // returned.
                if (FindObjectsOfType<T>().Length > 1)
                {
                    Debug.Log("该类型存在不止一个");
                    return _instance;
                }

                if (_instance == null)
                {
                    string instanceName = typeof(T).Name;
                    // Reuses an existing GameObject with the type's name before creating one.
                    var instanceObj = GameObject.Find(instanceName);
                    if (instanceObj == null)
                    {
                        instanceObj = new GameObject(instanceName);
                    }
                    _instance = instanceObj.AddComponent<T>();
                    DontDestroyOnLoad(instanceObj);
                }
            }
            return _instance;
        }
    }
}
