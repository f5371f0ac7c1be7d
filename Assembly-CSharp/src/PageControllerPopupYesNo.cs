using UnityEngine;

/// <summary>
/// A page that asks: its Button_Yes, Button_No and Button_Close, where the page has them, answer
/// through OnClickYes, OnClickNo and OnClickClose.
/// </summary>
public class PageControllerPopupYesNo : PageController
{
    protected override void Awake()
    {
        base.Awake();
        this.Wire("Button_Yes", "OnClickYes");
        this.Wire("Button_No", "OnClickNo");
        this.Wire("Button_Close", "OnClickClose");
    }

    void Wire(string _button, string _method)
    {
        foreach (UIButton button in this.GetComponentsInChildren<UIButton>(true))
        {
            if (button.name == _button)
                button.onClick.Add(new EventDelegate(this, _method));
        }
    }

    public virtual void OnClickYes()
    {
    }

    public virtual void OnClickNo()
    {
    }

    public virtual void OnClickClose()
    {
    }
}
