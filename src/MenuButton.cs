using UnityEngine;

/// <summary>
/// Base of every touchable menu element; a tap on the object calls OnTouch.
/// </summary>
public abstract class MenuButton : MonoBehaviour
{
    public abstract void OnTouch();
}
