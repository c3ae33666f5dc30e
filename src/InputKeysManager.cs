using UnityEngine;

/// <summary>
/// The device back key touches the back button that the current menu registered.
/// </summary>
public class InputKeysManager : MonoBehaviour
{
    public static MenuButton backButton;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && backButton != null)
        {
            backButton.OnTouch();
        }
    }
}
