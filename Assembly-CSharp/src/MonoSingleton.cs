using UnityEngine;

/// <summary>
/// One instance per type, made on its own GameObject the first time it is asked for.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
                new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        if (_instance == null)
            _instance = (T)this;
    }
}
