using UnityEngine;

/// <summary>
/// Turns the continue menu's objects on in turn: each one that its rule shows broadcasts this
/// menu, and one that is refused hands on to the next. A tap on the shown object's button hides it
/// and goes on.
/// </summary>
public class ContinueMenuControler : MenuObjectListener
{
    public ObjectOfContinueMenu[] objects;

    private int current = -1;

    void Awake()
    {
        GetIdFromCamera();
        foreach (ObjectOfContinueMenu o in objects)
        {
            if (o.button != null)
            {
                o.button.OnTouchAction += HideCurrentAndNext;
            }
        }
    }

    void HideCurrentAndNext()
    {
        objects[current].gameObject.SetActive(false);
        Next();
    }

    public void Run()
    {
        ObjectOfContinueMenu.blockExtras = false;
        foreach (ObjectOfContinueMenu o in objects)
        {
            o.gameObject.SetActive(false);
        }
        current = -1;
        Next();
    }

    public void Next()
    {
        current++;
        if (current < objects.Length)
        {
            objects[current].TurnOn();
        }
    }
}
