using UnityEngine;

/// <summary>
/// Loads prefabs from Resources, by path or by bundle and name, and makes and unloads their
/// instances.
/// </summary>
public class ObjectLoader : MonoBehaviour
{
    public static ObjectLoader Instance;

    void Awake()
    {
        Instance = this;
    }

    public Object Load(string _bundle, string _name)
    {
        return Resources.Load(_bundle + "/" + _name);
    }

    /// <summary>
    /// An instance of the prefab, named as the prefab is.
    /// </summary>
    public GameObject MakeGO(string _path)
    {
        return Make(Resources.Load(_path) as GameObject);
    }

    public GameObject MakeGO(string _bundle, string _name)
    {
        return Make(this.Load(_bundle, _name) as GameObject);
    }

    static GameObject Make(GameObject _prefab)
    {
        GameObject go = GameObject.Instantiate(_prefab);
        go.name = _prefab.name;
        return go;
    }

    public void Unload(GameObject _go)
    {
        Destroy(_go);
    }
}
