/*
 * Tracks the current menu screen and a short back history, switching the camera and raising the
 * show event on every change. ChangeMenu pushes the outgoing screen onto backList, picks the
 * camera setup for the new one, then fires OnChangedMenu and the dispatcher's OnShow; Back pops
 * the history instead. The main menu acts as the root: leaving it clears the history, and an empty
 * history leads back to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuManager : SingletonBehaviour<MainMenuManager>
{
    public GameObject StartPoint;

    //Camera ID's
    
    public CameraMenuParametrs MainMenu;
    public CameraMenuParametrs StartMenu;
    public CameraMenuParametrs Garage;
    public CameraMenuParametrs Store;
    public CameraMenuParametrs Tutorial;
    public CameraMenuParametrs SummaryScreen;

    public System.Action OnChangedMenu;

    // Menu data
    public CameraMenuParametrs currentMenu;
    public List<CameraMenuParametrs> backList = new List<CameraMenuParametrs>();

    void Start()
    {
        LoadMainMenu();
    }

    public static bool IsInLoadingScreen
    {
        get
        {
            return CameraManager.instance.currentCamera == CameraManager.instance.loadingCamera;
        }
    }

    public static bool IsInMainMenu
    {
        get
        {
            return CameraManager.instance.currentCamera == CameraManager.instance.main_menu_home;
        }
    }

    void CheckIdTable()
    {
        if (backList == null)
        {
            ResetBackList();
        }
    }

    void ResetBackList()
    {
        // Reset menu
        backList = new List<CameraMenuParametrs>();
    }

    public void LoadMainMenu()
    {
        GameplayManager.Instance.TurnOffGameplay();
        GameplayManager.Instance.gameplayOn = false;
        ChangeMenu(MainMenu);
        // Cleared after ChangeMenu, which may have pushed the outgoing screen, so the main menu
        // starts with no history.
        ResetBackList();
    }

    public void ChangeToTutorial()
    {
        ResetBackList();
        ChangeMenu(Tutorial);
    }

    public void LoadSummaryScreen()
    {
        GameplayManager.Instance.gameplayOn = false;
        
        // Clearing first leaves only the screen shown before the summary, so Back returns there.
        ResetBackList();
        ChangeMenu(SummaryScreen);
    }

    public void CloseMainMenu()
    {
        MainMenu.gameObject.SetActive(false);
    }

    public void ChangeMenu(CameraMenuParametrs menu)
    {
        CheckIdTable();

        // Add previous to list
        if (currentMenu != null)
        {
            if (currentMenu == MainMenu)
            {
                ResetBackList();
            } 

            else
            {
                backList.Add(currentMenu);
            }
        }
        
        // Remove if list is up
        if (backList.Count == 4)
        {
            // This is reached only right after a push, so the list keeps at most three screens and
            // the oldest is dropped.
            backList.RemoveAt(0);
        }

        // Update Camera
        currentMenu = menu;

        if (currentMenu == MainMenu)
        {
            CameraManager.instance.SetupForMainMenu();
        } 
        else if (currentMenu == SummaryScreen)
        {
            CameraManager.instance.SetupForSummaryScreen();
        }
        else if (currentMenu == Tutorial)
        {
            CameraManager.instance.ChangeToTutorialCamera();
        } 
        else
        {
            CameraManager.instance.ChangeCamera(currentMenu.id, false); 
        }
        
        // OnChanged
        if (OnChangedMenu != null)
        {
            OnChangedMenu();
        }

        // Raised after OnChangedMenu, so dispatcher listeners already see the new currentMenu.
        EventDispatcherMainMenu.Instance.OnShow(currentMenu.id);
    }

    // previous menu
    CameraMenuParametrs PreviousMenu
    {
        get 
        {
            CheckIdTable();

            if (backList.Count == 0)
            {
                return MainMenu;
            } 
            else
            {
                return backList[backList.Count - 1];
            }
        }
    }

    public void Back()
    {
        CheckIdTable();

        currentMenu = PreviousMenu;

        // An empty history means PreviousMenu returned MainMenu, and there is nothing to pop.
        if (backList.Count > 0)
        {
            backList.RemoveAt(backList.Count - 1);
        }

        // Back switches the camera by id for every target, MainMenu included, and does not raise
        // OnChangedMenu.
        CameraManager.instance.ChangeCamera(currentMenu.id, false);

        EventDispatcherMainMenu.Instance.OnShow(currentMenu.id);
    }
}
