/*
 * Menu element that shows and hides with its camera's screen through the dispatcher events. When
 * shown it can open a notification window, grow in horizontally and re-parent extra objects under
 * itself.
 */
using UnityEngine;

public class ShowHideInMenu : MenuObjectListener
{
    public ExtraNotificationWindow windowToShow;

    public bool rescale = false;
    public bool rescaleTile = false;
    public float aspect = 1;
    public float rescaleSpeed = 10;
    Vector3 scale;
    public bool showOnAnchor = true;
    public GameObject[] ObjectsToAnchor;
    
    void Awake()
    {
        GetIdFromCamera();
        EventDispatcherMainMenu.Show += Show;
        EventDispatcherMainMenu.Hide += Hide;

        // Kept as the target that Update eases back to after OnShow squashes the x scale.
        scale = transform.localScale;
    }

    public override void OnShow()
    {
        if (windowToShow != null)
        {
            ExtraNotification.Instance.ShowSomething(windowToShow);
        }

        // Keeps y and z but sets x to a thousandth, so the element grows sideways back to its
        // stored scale.
        if (rescale) transform.localScale = 0.001f * Vector3.right * transform.localScale.x + Vector3.up * transform.localScale.y + Vector3.forward * transform.localScale.z;

        foreach (GameObject anchored in ObjectsToAnchor)
        {
            Stuff.TransformUtilities.SetParentAndResetTransform(anchored, this.gameObject, false);
            if (showOnAnchor)
            {
                anchored.SetActive(true);
                anchored.transform.localScale = Vector3.one;
            }
        }
    }

	void Update () 
    {
        if (rescale) transform.localScale = Vector3.Lerp(transform.localScale, scale, rescaleSpeed * Time.deltaTime);

        if (rescaleTile)
        {
            // Tiling follows the aspect-corrected scale, normalized so the larger axis is 1:
            // aspect 1 and scale 2 by 1 give 1 by 0.5.
            Vector2 ab = (aspect * transform.localScale.x * Vector2.right + transform.localScale.y * Vector2.up);
            float max = Mathf.Max(ab.x, ab.y);
            if (max != 0)
                ab /= max;
            // A slow pulse between 0% and 4% enlargement of the tiling.
            ab *= (1 + (1 + Mathf.Sin(Time.time * 3.15f * 0.25f)) * 0.02f); 
            renderer.material.SetTextureScale("_MainTex", ab);
        }
	}
}
