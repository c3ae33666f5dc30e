/*
 * Replays a grow-in of the object's scale each time it is enabled. The original local scale is
 * captured once. The object then stays at zero scale while time counts down above 1, is scaled
 * toward the original as time falls to 0, and is finally snapped to it. current_state (-2 reset, 0
 * waiting, 1 animating, 2 finishing, -1 done) connects Update to ChangeState.
 */
using UnityEngine;

public class RescaleOnEnable : MonoBehaviour 
{
    private Vector3 scale;
    private bool inicialized;
    public float time = 1.0f;
    public float speed = 4;
    public float delay = 0.5f;
    public float hill = 0.5f;
    public int current_state = -2;

    void OnEnable()
    {
        if (inicialized == false) 
        {
            scale = transform.localScale;
            inicialized = true;
        }
        // Example: delay 0.5 and speed 4 start time at 1.125, and the part above 1 is the waiting
        // phase.
        time = 1.0f + delay / speed;
        current_state = -2;

        ChangeState(0);
    }

    void ChangeState(int state)
    {
        if (state != current_state) 
        {
            if(state<1) transform.localScale = Vector3.zero;
            else if(state == 1) transform.localScale = Vector3.zero;
        }
        current_state = state;

        if(current_state == 1)
            transform.localScale = scale * (hill * Stuff.MathfUtilities.SmoothHill(1-time) + Stuff.MathfUtilities.SmoothEnd01(1-time));
        if (current_state == 2) 
        {
            transform.localScale = scale * 1.0f;
            current_state = -1;
        }
    }

	void Update () 
    {
        // Once the scale has been snapped, the component stays idle until it is enabled again.
        if (current_state == -1) return;

        if (time > 1) 
        {
            time -= Time.deltaTime * speed;

            ChangeState(0);
        }
        else if (time > 0) 
        {
            time -= Time.deltaTime * speed;
            ChangeState(1);
        }
        else 
        {
            ChangeState(2);
        }

	}
}
