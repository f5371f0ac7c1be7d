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

    public GameObject MakeGO(string _path)
    {
        return GameObject.Instantiate(Resources.Load(_path) as GameObject);
    }

    public GameObject MakeGO(string _bundle, string _name)
    {
        return GameObject.Instantiate(this.Load(_bundle, _name) as GameObject);
    }

    public void Unload(GameObject _go)
    {
        Destroy(_go);
    }
}
