using UnityEngine;

/// <summary>
/// This class is base for many of the Menu elements that are changing on
/// camera change.
/// </summary>
public class MenuObjectListener : MonoBehaviour
{
    public bool onlyHide;
    public int id; // Id from camera. It's set automatically
    public int superId; /* Id that, when passed in event, give 'always true'
                           for this object */
    
    private volatile bool selfEventDisp = false;

    // this function is called at start to get scene Id, and it is used by
    // deriving classes too
    protected void GetIdFromCamera()
    {
        // Takes the id of the nearest CameraMenuParametrs among the parents.
        id = (Stuff.HierarchyUtilities.Get_From_Parents<CameraMenuParametrs>(this.gameObject)
            as CameraMenuParametrs).id;
    }
    
    public virtual void OnShow()
    {
    }

    protected void Show( int _id )
    {
        // While this element is dispatching its own event, it ignores it; onlyHide elements never
        // show through events.
        if (selfEventDisp || onlyHide)
        {
            return;
        }

        // A superId above 100 shows this element too; both checks may fire, calling OnShow twice
        // if superId equals id.
        if ((superId > 100) && (_id == superId))
        {
            gameObject.SetActive(true);
            OnShow();
        }

        if (_id == id)
        {
            gameObject.SetActive(true);
            OnShow();
        }
    }

    protected void Hide( int _id )
    {
        if (selfEventDisp)
        {
            return;
        }

        if (id == _id)
        {
            gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // The events are static and outlive this element, so a destroyed element leaves them.
        EventDispatcherMainMenu.Show -= Show;
        EventDispatcherMainMenu.Hide -= Hide;
    }

    public void ShowSelf() { Show(id); }
    public void HideSelf() { Hide(id); }
    /// <summary>
    /// Broadcasts this element's ids to others while skipping itself; the superId is sent first so
    /// its extras show before the main id hides the previous screen.
    /// </summary>
    public void SelfEventDisp()
    {
        selfEventDisp = true;
        if (superId > 100)
        {
            EventDispatcherMainMenu.Instance.OnShow(superId);
        }
        EventDispatcherMainMenu.Instance.OnShow(id);
        selfEventDisp = false;
    }
}
