using UnityEngine;
using DLL_Common.Protocol.GameRoom;

/// <summary>
/// The in-game tutorial's pointer: shown on an object with its step, hidden again.
/// </summary>
public class InGameTutorial : MonoBehaviour
{
    public TutoStepDesc step;

    public void SetTutorialOn_Object(TutoStepDesc _step, GameObject _target, GameObject _background)
    {
        this.step = _step;
        this.gameObject.SetActive(true);
        Util.AttachTransform(Util.FindChildRecursive(this.gameObject, "Pointer"), _target.transform);
    }

    public void SetTutorialOff()
    {
        this.step = null;
        this.gameObject.SetActive(false);
    }
}
