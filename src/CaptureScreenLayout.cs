/*
 * Shows a captured screenshot with a message field. Post hides the layout and finishes the
 * FacebookController post with the message text; Cancel hides it and cancels the post.
 */
using UnityEngine;

/// <summary>
/// Shows the captured screen, takes the player's message and posts both, or cancels.
/// </summary>
public class CaptureScreenLayout : MonoBehaviour
{
    public Renderer preview;
    public TextMesh message;
    public ButtonWithDelegate postButton;
    public ButtonWithDelegate cancelButton;

    void Awake()
    {
        // The handlers are added with +=, so both buttons must be assigned before Awake runs.
        postButton.OnTouchAction += Post;
        cancelButton.OnTouchAction += Cancel;
    }

    public void OnScreenCaptured(Texture2D screenshot)
    {
        gameObject.SetActive(true);
        preview.material.mainTexture = screenshot;
    }

    void Post()
    {
        gameObject.SetActive(false);
        FacebookController.Instance.FinishScreenPost(message.text);
    }

    void Cancel()
    {
        gameObject.SetActive(false);
        FacebookController.Instance.CancelScreenPost();
    }
}
