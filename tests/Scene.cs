using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game for each test: the game's and the stand-ins' statics back at their initial values, an
/// empty engine with its own save folder, and the Player's scene built and started.
/// </summary>
public static class Scene
{
    public static void New(bool build = true)
    {
        string data = Path.Combine(Path.GetTempPath(), "idle-tests", Guid.NewGuid().ToString("N"));
        foreach (Type type in typeof(GameManager).Assembly.GetTypes().Concat(typeof(Engine).Assembly.GetTypes()).Where(t => !t.ContainsGenericParameters))
        {
            ResetStatics(type);
            Type singleton = type.BaseType;
            if (singleton != null && singleton.IsGenericType && !type.IsAbstract)
            {
                ResetStatics(singleton);
            }
        }
        Engine.Reset(data);
        if (build)
        {
            Program.BuildScene();
            Engine.Step(0.02f);
        }
    }

    private static void ResetStatics(Type type)
    {
        foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsLiteral && !f.IsInitOnly)
            {
                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        if (type.TypeInitializer != null)
        {
            // Reflection's Invoke does not run a type initializer again; a call from IL does.
            var rerun = new DynamicMethod("rerun", null, null, type.Module, true);
            ILGenerator il = rerun.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            rerun.Invoke(null, null);
        }
    }

    /// <summary>A click on the object at path under the UI root, as NGUI gives it.</summary>
    public static void Tap(string path)
    {
        GameObject go = Find(path);
        Assert.True(go.activeInHierarchy, path + " is not active");
        UIEventListener.Get(go).onClick(go);
    }

    public static GameObject Find(string path)
    {
        Transform t = GameObject.Find("UiRoot").transform.Find(path);
        Assert.True(t != null, "no object " + path);
        return t.gameObject;
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    public static bool Logged(string part)
    {
        return Engine.Logged.Any(l => l.Contains(part));
    }
}
