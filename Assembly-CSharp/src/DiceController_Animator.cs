/*
 * Drives one die through its child Animator. RollDice_Me plays the blue roll clip and RollDice_You
 * plays the red one. While the clip plays, the number label stays blank; once the clip has run to
 * its end, the label shows the rolled number and the callback is invoked.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// One battle die: shown or hidden, it rolls to a number and calls back once the roll has ended.
/// </summary>
public class DiceController_Animator : MonoBehaviour
{
    Animator anim;
    UILabel lbNum;

    void Awake()
    {
        // Caches the Animator and the Label_Num label once, so Roll needs no lookups.
        this.anim = this.GetComponentInChildren<Animator>();
        this.lbNum = Util.FindChildRecursive(this.gameObject, "Label_Num").GetComponent<UILabel>();
    }

    public void ShowDice()
    {
        this.gameObject.SetActive(true);
    }

    public void HideDice()
    {
        this.gameObject.SetActive(false);
    }

    public void RollDice_Me(int _num, bool _cri, DeleGenericNoParam _done)
    {
        this.StartCoroutine(this.Roll("roll_blue", _num, _done));
    }

    public void RollDice_You(int _num, bool _cri, DeleGenericNoParam _done)
    {
        this.StartCoroutine(this.Roll("roll_red", _num, _done));
    }

    IEnumerator Roll(string _clip, int _num, DeleGenericNoParam _done)
    {
        this.lbNum.text = string.Empty;
        this.anim.Play(_clip, 0, 0f);
        // normalizedTime passes 1 when one cycle of the clip has finished. The check runs once per
        // frame.
        while (this.anim.GetCurrentAnimatorStateInfo(0).normalizedTime <= 1f)
            yield return null;
        // The number is written only after the animation, so the label stays empty for the whole
        // roll.
        this.lbNum.text = _num.ToString();
        if (_done != null)
            _done();
    }
}
