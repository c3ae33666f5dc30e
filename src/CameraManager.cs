using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the menu cameras and moves the view to the one asked for, which becomes current.
/// </summary>
public class CameraManager : SingletonBehaviour<CameraManager>
{
    public static new CameraManager instance
    {
        get { return Instance; }
    }

    public List<CameraMenuParametrs> cameras = new List<CameraMenuParametrs>();
    public CameraMenuParametrs currentCamera;
    public CameraMenuParametrs loadingCamera;
    public CameraMenuParametrs main_menu_home;
    public CameraMenuParametrs summary_screen;
    public CameraMenuParametrs tutorial;

    void Awake()
    {
        currentCamera = loadingCamera;
    }

    public void SetupForMainMenu()
    {
        ChangeCamera(main_menu_home);
    }

    public void SetupForSummaryScreen()
    {
        ChangeCamera(summary_screen);
    }

    public void ChangeToTutorialCamera()
    {
        ChangeCamera(tutorial);
    }

    /// <summary>
    /// Makes the camera with this id current; super fast cameras and an immediate change jump
    /// there at once, others are flown to at their speed.
    /// </summary>
    public void ChangeCamera(int id, bool immediate)
    {
        foreach (CameraMenuParametrs menuCamera in cameras)
        {
            if (menuCamera.id == id)
            {
                ChangeCamera(menuCamera);
                if (immediate || menuCamera.super_fast_camera)
                {
                    SetupCar();
                }
                return;
            }
        }
    }

    void ChangeCamera(CameraMenuParametrs menuCamera)
    {
        currentCamera = menuCamera;

        // A menu with a continue menu starts its chain of notifications.
        if (menuCamera.continueMenuControler != null)
        {
            menuCamera.continueMenuControler.Run();
        }
    }

    void Update()
    {
        if (currentCamera == null)
        {
            return;
        }
        float t = Mathf.Clamp01(currentCamera.speed * Time.deltaTime);
        transform.position = Vector3.Lerp(transform.position, currentCamera.transform.position, t);
        transform.rotation = Quaternion.Slerp(transform.rotation, currentCamera.transform.rotation, t);
    }

    /// <summary>
    /// Before a car is set up at the current camera's start point, the view jumps to that camera.
    /// </summary>
    public void SetupCar()
    {
        transform.position = currentCamera.transform.position;
        transform.rotation = currentCamera.transform.rotation;
    }
}
