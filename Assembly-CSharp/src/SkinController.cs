using UnityEngine;

/// <summary>
/// Sits on a fortress prefab, beside its animator; bc is the fortress that shows it, which the
/// destroy clip's end is handed to.
/// </summary>
public class SkinController : MonoBehaviour
{
    public BuildingController bc;

    void CompleteDestroyBuild()
    {
        this.bc.CompleteDestroyBuild();
    }
}
