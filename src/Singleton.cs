/*
 * Lazily builds one instance of T through reflection, using T's parameterless non-public
 * constructor. If T has none, Instance throws.
 */
using System;
using System.Reflection;

public abstract class Singleton<T> where T : Singleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // Only non-public constructors are searched, so a public parameterless constructor
                // alone does not qualify.
                ConstructorInfo[] ctors = typeof(T).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance);
                ConstructorInfo ctor = Array.Find(ctors, c => c.GetParameters().Length == 0);
                if (ctor == null)
                {
                    throw new Exception("没有私有的构造方法");
                }
                _instance = ctor.Invoke(null) as T;
            }
            return _instance;
        }
    }

    protected Singleton()
    {

    }
}
