using UnityEngine;

/// <summary>
/// A captain's animation: the clip it plays and the order it draws in.
/// </summary>
public class AnimController : MonoBehaviour
{
    public bool loop;
    public int sortingOrder;

    public void InitAnim(string _anim, bool _loop, int _sortingOrder)
    {
        this.loop = _loop;
        this.sortingOrder = _sortingOrder;
        this.GetComponentInChildren<Animator>().Play(_anim, 0, 0f);
    }
}
