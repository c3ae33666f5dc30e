using UnityEngine;
using System;

/*! this class definess camera parameters for every menu state */

[ExecuteInEditMode]
public class CameraMenuParametrs : MonoBehaviour,  IComparable<CameraMenuParametrs>
{
    public float[] cameraDepth;
    public bool preview;
    /// <summary>
    /// Compared against MenuObjectListener ids; values of 100 and above behave differently in
    /// EventDispatcherMainMenu.OnShow.
    /// </summary>
    public int id;
    public bool gameplay_camera;//If true it means it's a ingame camera
    public bool super_fast_camera;// It is a custom feature
    public Transform DefaultStartPosition;
    public bool showCar = true;
    public float speed = 1f;
    public bool constantBrake;
    public bool constantStearMax;
    public bool dontTouchCar;
    public bool podMenu;
    public ContinueMenuControler continueMenuControler;

    // Level start point for gameplay cameras, default position otherwise
    public Transform StartPoint
    {
	    get 
        {
            // Gameplay cameras use the current level's start point when it is set; otherwise the
            // default position is used.
            return gameplay_camera && LevelsManager.CurrentLevel.startPoint != null ?
                LevelsManager.CurrentLevel.startPoint :
                DefaultStartPosition;
	    }
    }

    void Update()
    {
    }
    
    // Interface implementation
    public int CompareTo(CameraMenuParametrs other)
    {
        // Sorting orders menus by id only.
        return id.CompareTo(other.id);
    }
}
