using UnityEngine;

public class Level : MonoBehaviour
{
    public int id;
    public Transform startPoint;
    [HideInInspector]
    public Season season;

    // A level can be played once its season is unlocked.
    public bool Available
    {
        get { return season == null || season.Unlocked; }
    }
}
