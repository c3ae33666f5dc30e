using System;

/// <summary>
/// A menu button whose touch runs whatever was attached to OnTouchAction.
/// </summary>
public class ButtonWithDelegate : MenuButton
{
    public Action OnTouchAction;

    public override void OnTouch()
    {
        if (OnTouchAction != null)
        {
            OnTouchAction();
        }
    }
}
