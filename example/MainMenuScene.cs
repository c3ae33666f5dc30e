// The main-menu scene as the engine would load it: objects, components and inspector values,
// built in code. The example program and the tests both start the game through it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainMenuScene
{
    /// <summary>
    /// Parent of the managers and menus. It is created inactive and is switched on only by Load, so
    /// no component's Awake runs while the constructor is still filling in fields.
    /// </summary>
    public GameObject root;
    public MainMenuManager menus;
    public CameraMenuParametrs loading;
    /// <summary>
    /// Every object made through Obj, keyed by name. A later object with the same name replaces the
    /// earlier entry, so of the exit dialog's two "Quit" texts only the one under WithoutMoreGames
    /// stays here.
    /// </summary>
    public Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    /// <summary>
    /// Inactive and outside root, so the rim objects built under it stay inactive when Load
    /// switches the scene on.
    /// </summary>
    readonly GameObject prefabs;

    // Builds under an inactive root, then activates it: every Awake sees its inspector values.
    // The other menus' elements are then hidden, so only the main menu's are on screen.
    public static MainMenuScene Load()
    {
        var scene = new MainMenuScene();
        scene.root.SetActive(true);
        // Every camera in the list except the main menu's gets OnHide with its id, the loading
        // camera included, so ids 0 and 2 to 6 are hidden.
        foreach (var menu in CameraManager.instance.cameras)
            if (menu != scene.menus.MainMenu)
                EventDispatcherMainMenu.Instance.OnHide(menu.id);
        return scene;
    }

    MainMenuScene()
    {
        root = new GameObject("Scene");
        root.SetActive(false);
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);

        var managers = Obj("Managers", root.transform);
        managers.AddComponent<KeepContainerAlive>();
        Manager<EventDispatcherMainMenu>(managers); Manager<GameplayManager>(managers); Manager<InputKeysManager>(managers);
        Manager<LeaderBoards>(managers); Manager<ExtraNotification>(managers); Manager<ResourcesManager>(managers);
        Manager<MoreGamesController>(managers); Manager<ShopController>(managers).showDebug = true; Manager<AdMobController>(managers);
        Manager<SupersonicController>(managers); Manager<FlurryController>(managers); Manager<VideoAdsController>(managers);
        Manager<GooglePlayServicesController>(managers); Manager<FacebookController>(managers);
        var sound = Obj("SoundManager", managers.transform);
        // The music field points at an AudioSource on the same object.
        sound.AddComponent<SoundManager>().music = sound.AddComponent<AudioSource>();
        var performance = Obj("PerformaceCheck", managers.transform);
        performance.AddComponent<PerformaceCheck>().particleEmiter = performance.AddComponent<ParticleEmitter>();

        // Menus are made next because CameraManager and MainMenuManager need their references
        // before Load activates the root.
        var cameraManager = Obj("CameraManager", managers.transform).AddComponent<CameraManager>();
        menus = Obj("MainMenuManager", managers.transform).AddComponent<MainMenuManager>();
        // Ids run from 0 to 6, and Menu places each at x = 100 times its id, so Loading sits at 0
        // and SummaryScreen at 600.
        loading = Menu("Loading", 0);
        menus.MainMenu = Menu("MainMenu", 1);
        menus.StartMenu = Menu("StartMenu", 2);
        menus.Garage = Menu("Garage", 3);
        menus.Store = Menu("Store", 4);
        menus.Tutorial = Menu("Tutorial", 5);
        menus.SummaryScreen = Menu("SummaryScreen", 6);
        // The start point is the MainMenuStart child that Menu created for the main menu.
        menus.StartPoint = menus.MainMenu.DefaultStartPosition.gameObject;
        // The list order matches the ids; CameraManager.ChangeCamera(int, bool) finds a camera in
        // this list by its id.
        cameraManager.cameras = new List<CameraMenuParametrs> { loading, menus.MainMenu, menus.StartMenu, menus.Garage,
            menus.Store, menus.Tutorial, menus.SummaryScreen };
        // CameraManager.Awake copies loadingCamera into currentCamera, so this must be set before
        // the root is activated; while currentCamera is null, CameraManager.Update returns without
        // moving the view.
        cameraManager.loadingCamera = loading;
        cameraManager.main_menu_home = menus.MainMenu;
        cameraManager.summary_screen = menus.SummaryScreen;
        cameraManager.tutorial = menus.Tutorial;

        // Levels and cars hang under Managers rather than under a menu, so Show never lists them.
        BuildLevels(managers.transform);
        BuildCars(managers.transform);
        BuildMainMenu(menus.MainMenu.transform);
        BuildStartMenu(menus.StartMenu.transform);
        BuildGarage(menus.Garage.transform);
        BuildStore(menus.Store.transform);
        // The tutorial text is an Element, so it gets ShowHideInMenu like the other menu texts.
        Element("TutorialText", menus.Tutorial.transform, "HOLD THE BRAKE TO DRIFT").AddComponent<TextPrint>();
        BackButton(menus.Tutorial.transform);
        BuildSummary(menus.SummaryScreen.transform);
    }

    /// <summary>
    /// Adds T on a new child of the managers object named after the type, e.g. "ShopController",
    /// and returns the component so a caller can set a field on it in the same statement.
    /// </summary>
    T Manager<T>(GameObject managers) where T : Component => Obj(typeof(T).Name, managers.transform).AddComponent<T>();

    /// <summary>
    /// SetParent with false keeps the new object's local position, so every child starts at its
    /// parent's origin.
    /// </summary>
    GameObject Obj(string name, Transform parent)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent, false);
        objects[name] = g;
        return g;
    }

    /// <summary>
    /// Plain text with no ShowHideInMenu, for texts inside a dialog or texts that another component
    /// switches.
    /// </summary>
    TextMesh Text(string name, Transform parent, string text)
    {
        var mesh = Obj(name, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    // A text of a menu that is shown and hidden with it.
    GameObject Element(string name, Transform parent, string text)
    {
        var g = Text(name, parent, text).gameObject;
        g.AddComponent<ShowHideInMenu>();
        return g;
    }

    /// <summary>
    /// Makes a menu camera under root at x = 100 * id, e.g. Garage (id 3) at (300, 0, 0), with a
    /// child named name + "Start" as its default start position.
    /// </summary>
    CameraMenuParametrs Menu(string name, int id)
    {
        var menu = Obj(name, root.transform).AddComponent<CameraMenuParametrs>();
        menu.id = id;
        menu.transform.position = new Vector3(100 * id, 0, 0);
        menu.DefaultStartPosition = Obj(name + "Start", menu.transform).transform;
        return menu;
    }

    /// <summary>
    /// The target menu is passed as a function and read when the button is touched, not when it is
    /// built.
    /// </summary>
    ButtonWithDelegate MenuChange(string name, Transform parent, string text, Func<CameraMenuParametrs> menu)
    {
        var button = Element(name, parent, text).AddComponent<ButtonWithDelegate>();
        button.OnTouchAction = () => menus.ChangeMenu(menu());
        return button;
    }

    /// <summary>
    /// The button is named after its menu, e.g. "GarageBack", and that is the name Tap must be
    /// given.
    /// </summary>
    void BackButton(Transform parent)
    {
        var back = Element(parent.name + "Back", parent, "BACK");
        back.AddComponent<BackButton>();
        back.AddComponent<RegistrAsABackButton>();
    }

    /// <summary>
    /// Three seasons of one level each. scoreToUnlock is 20000 times the index, so Harbour needs 0,
    /// Airfield 20000 and Mountain 40000, and each season's leaderboard is the enum value at index
    /// + 1.
    /// </summary>
    void BuildLevels(Transform parent)
    {
        var levels = Obj("LevelsManager", parent).AddComponent<LevelsManager>();
        var names = new[] { "Harbour", "Airfield", "Mountain" };
        for (int i = 0; i < names.Length; i++)
        {
            var level = Obj(names[i], parent).AddComponent<Level>();
            level.id = i;
            level.startPoint = Obj(names[i] + "Start", level.transform).transform;
            levels.seasons.Add(new Season { name = "Season " + (i + 1), levels = { level }, scoreToUnlock = 20000 * i,
                leaderboard = (PluginsConfiguration.Leaderboards)(i + 1) });
        }
        levels.seasons.Insert(0, new Season { name = "Tutorial", tutorial = true });
        // After the tutorial is inserted, index 1 is Season 1, so the current level is Harbour,
        // matching the start menu's "HARBOUR" text.
        levels.currentLevel = levels.seasons[1].levels[0];
    }

    /// <summary>
    /// Each car's ids and price come from its index: Hatchback is 0, free and the default item;
    /// Coupe costs 5000; Truck costs 10000 and is marked big.
    /// </summary>
    void BuildCars(Transform parent)
    {
        var carMain = Obj("CarMain", parent).AddComponent<CarMain>();
        var names = new[] { "Hatchback", "Coupe", "Truck" };
        for (int i = 0; i < names.Length; i++)
        {
            var body = Obj(names[i], parent);
            var parametrs = body.AddComponent<CarParametrs>();
            parametrs.id_prefsCopy = i;
            body.AddComponent<CarControl>();
            var visual = body.AddComponent<CarVisual>();
            // ToArray runs the lambda at once, while i still holds this car's index; the wheels
            // are named after the car, e.g. HatchbackFL.
            var wheels = new[] { "FL", "FR", "RL", "RR" }.Select(w =>
            {
                var wheel = Obj(names[i] + w, body.transform);
                wheel.AddComponent<MeshFilter>();
                wheel.AddComponent<MeshRenderer>();
                return wheel.transform;
            }).ToArray();
            visual.MeshFL = wheels[0]; visual.MeshFR = wheels[1]; visual.MeshRL = wheels[2]; visual.MeshRR = wheels[3];
            // The true argument lets Activator use a parameterless constructor even if it is not
            // public.
            var car = (Car)Activator.CreateInstance(typeof(Car), true);
            car.car = parametrs;
            car.id_prefs = i;
            car.id_menu = i;
            car.setOnCar = false;
            car.default_item = i == 0;
            car.price = 5000 * i;
            car.isBig = names[i] == "Truck";
            carMain.cars.Add(car);
        }

        var rims = Obj("RimsContainer", parent).AddComponent<RimsContainer>();
        // Three wheel meshes and three diameters, given in the same order.
        rims.WheelMesh = new List<Mesh> { new Mesh(), new Mesh(), new Mesh() };
        rims.RimsDimeter = new List<float> { 0.9f, 1f, 1.1f };
        // Two groups of three rims, six in all, named Rim00 to Rim12 under prefabs. Group 0 rims
        // cost 1000 and group 1 rims 2000. Only Rim00 is a default item, while both groups are
        // default and free.
        for (int g = 0; g < 2; g++)
        {
            var group = new RimsGroup { id_prefs = g, id_menu = g, default_item = true, price = 0 };
            for (int r = 0; r < 3; r++)
            {
                var rim = new Rim { id_prefs = r, id_menu = r, default_item = g == 0 && r == 0, price = 1000 * (g + 1) };
                rim.rim = Obj("Rim" + g + r, prefabs.transform);
                rim.rim.AddComponent<MeshRenderer>();
                group.objects_in_group.Add(rim);
                rims.rims.Add(rim);
            }
            rims.groupe_of_rims.Add(group);
        }

        var colors = Obj("RimsColorContainer", parent).AddComponent<RimsColorContainer>();
        // Silver (0) is the default and Gold (1) is not; both cost 500, and each gets a new
        // material of its color.
        foreach (var (name, color, i) in new[] { ("Silver", new Color(0.8f, 0.8f, 0.8f), 0), ("Gold", new Color(1f, 0.8f, 0.2f), 1) })
        {
            var material = new Material { color = color };
            colors.colors.Add(new RimMaterial { material = material, id_prefs = i, id_menu = i, default_item = i == 0, price = 500 });
        }
    }

    /// <summary>
    /// Title and subtitle are plain Text, so only the Element texts and buttons carry
    /// ShowHideInMenu.
    /// </summary>
    void BuildMainMenu(Transform menu)
    {
        var title = Text("Title", menu, "MAIN MENU").gameObject.AddComponent<TextPrint>();
        var subtitle = Text("Subtitle", menu, "PICK WHERE TO GO").gameObject.AddComponent<TextPrint>();
        subtitle.previous = title;
        Element("Cash", menu, "").AddComponent<CashText>().prefix = "CASH:";
        MenuChange("Play", menu, "PLAY", () => menus.StartMenu);
        MenuChange("GarageButton", menu, "GARAGE", () => menus.Garage);
        MenuChange("StoreButton", menu, "STORE", () => menus.Store);
        Element("Music", menu, "").AddComponent<MusicOnOff>();

        // The dialog holds two variants, one with a more-games button and one without. Their texts
        // are plain Text, so they are not tied to the menu's show and hide.
        var dialog = Obj("ExitDialog", menu);
        var exit = dialog.AddComponent<ExitMenu>();
        exit.with_moregames = Obj("WithMoreGames", dialog.transform);
        exit.without_moregames = Obj("WithoutMoreGames", dialog.transform);
        Text("Quit", exit.with_moregames.transform, "QUIT").gameObject.AddComponent<Quit>();
        // The link is read from MoreGamesController.instance at the moment of the tap.
        Text("MoreGamesOnExit", exit.with_moregames.transform, "MORE GAMES").gameObject.AddComponent<ButtonWithDelegate>()
            .OnTouchAction = () => Application.OpenURL(MoreGamesController.instance.link);
        Text("Quit", exit.without_moregames.transform, "QUIT").gameObject.AddComponent<Quit>();
        Element("Exit", menu, "EXIT").AddComponent<OnEnableHide>().toShow = new[] { dialog };

        // The promo icon and the NEW GAME! text go in one list, and the MORE GAMES slide goes in
        // the other, all under the content object T.
        var moreGames = Obj("MoreGames", menu).AddComponent<MoreGamesFunkyButton>();
        moreGames.button = Text("MoreGamesButton", moreGames.transform, "").gameObject.AddComponent<ButtonWithDelegate>();
        moreGames.T = Obj("MoreGamesContent", moreGames.transform).transform;
        moreGames.NewGameObject = Obj("PromoIcon", moreGames.T);
        moreGames.NewGameObject.AddComponent<MeshRenderer>();
        moreGames.NewGameObjects = new List<Transform> { moreGames.NewGameObject.transform, Text("NewGame", moreGames.T, "NEW GAME!").transform };
        moreGames.MoreGamesObjects = new List<Transform> { Text("MoreGamesSlide", moreGames.T, "MORE GAMES").transform };
        moreGames.slideIntervalTime = 1;
    }

    /// <summary>
    /// Only LevelName is an Element. Locked and Race both carry OnLockedLevel, and locked is set
    /// true only on Locked.
    /// </summary>
    void BuildStartMenu(Transform menu)
    {
        Element("LevelName", menu, "HARBOUR").AddComponent<TextSwap>();
        var locked = Text("Locked", menu, "LOCKED").gameObject.AddComponent<OnLockedLevel>();
        locked.locked = true;
        var race = Text("Race", menu, "RACE").gameObject;
        race.AddComponent<OnLockedLevel>();
        // Race goes through MainMenuManager.ChangeToTutorial instead of a MenuChange to a fixed
        // menu.
        race.AddComponent<ButtonWithDelegate>().OnTouchAction = () => menus.ChangeToTutorial();
        BackButton(menu);
    }

    void BuildGarage(Transform menu)
    {
        Element("GarageCash", menu, "").AddComponent<CashText>().prefix = "CASH:";
        // Each chooser gets its type and the matching delegate; the delegates look up
        // RimsContainer.Instance only when they are called.
        var next = Element("NextRim", menu, "NEXT RIM").AddComponent<NextPreviousChooser>();
        next.type = NextPreviousChooserType.NEXT;
        next.Next = () => RimsContainer.Instance.Next();
        var previous = Element("PreviousRim", menu, "PREVIOUS RIM").AddComponent<NextPreviousChooser>();
        previous.type = NextPreviousChooserType.PREVIOUS;
        previous.Previous = () => RimsContainer.Instance.Previous();
        // HORN has an AudioSource next to its PlayFart component.
        var horn = Element("Horn", menu, "HORN");
        horn.AddComponent<AudioSource>();
        horn.AddComponent<PlayFart>();
        BackButton(menu);
    }

    void BuildStore(Transform menu)
    {
        // The offer window starts inactive and is given to the store title's ShowHideInMenu as
        // windowToShow; ExtraNotification.ShowSomething switches such a window on.
        var offer = Text("SpecialOffer", menu, "SPECIAL OFFER").gameObject;
        offer.AddComponent<ExtraNotificationWindow>();
        offer.SetActive(false);
        Element("StoreTitle", menu, "STORE").GetComponent<ShowHideInMenu>().windowToShow = offer.GetComponent<ExtraNotificationWindow>();
        // One ShopButton per value of ShopProductsEnum, named after the value and with empty text;
        // its price_textMesh is the TextMesh on its own object.
        foreach (ShopController.ShopProductsEnum product in Enum.GetValues(typeof(ShopController.ShopProductsEnum)))
        {
            var button = Element(product.ToString(), menu, "").AddComponent<ShopButton>();
            button.product = product;
            button.price_textMesh = button.GetComponent<TextMesh>();
        }
        Element("StoreCash", menu, "").AddComponent<CashText>().prefix = "CASH:";
        BackButton(menu);
    }

    /// <summary>
    /// Builds three continue-menu objects in the order QUALIFICATION, BEST_CHOICE, DEFAULT, each
    /// named after its type; only BEST_CHOICE is an extra object, and only DEFAULT has
    /// GameplayEndMenu set.
    /// </summary>
    void BuildSummary(Transform menu)
    {
        Element("SummaryTitle", menu, "SUMMARY");
        var chain = Obj("ContinueMenu", menu);
        var controler = Obj("ContinueMenuControler", chain.transform).AddComponent<ContinueMenuControler>();
        var types = new[] { NotificationTypeInMenu.QUALIFICATION, NotificationTypeInMenu.BEST_CHOICE, NotificationTypeInMenu.DEFAULT };
        // Each object gets its button here, before the root is activated, because
        // ContinueMenuControler.Awake hooks HideCurrentAndNext only to buttons that are not null.
        controler.objects = types.Select(type =>
        {
            var o = Text(type.ToString(), chain.transform, type.ToString()).gameObject.AddComponent<ObjectOfContinueMenu>();
            o.type = type;
            o.isExtraObject = type == NotificationTypeInMenu.BEST_CHOICE;
            o.GameplayEndMenu = type == NotificationTypeInMenu.DEFAULT;
            o.button = o.gameObject.AddComponent<ButtonWithDelegate>();
            return o;
        }).ToArray();
        // With this set, CameraManager runs the controller each time the summary screen becomes
        // the current camera.
        menus.SummaryScreen.continueMenuControler = controler;
    }

    // The active objects of the current menu, with their texts: the stand-in for the screen.
    public List<string> Show()
    {
        // A header line with the current menu's name, then one indented "name: text" line per
        // text, e.g. "  Play: PLAY".
        var lines = new List<string> { "[" + menus.currentMenu.name + "]" };
        // Inactive objects are skipped because includeInactive is false, and a text whose parent
        // also has a TextMesh is left out.
        foreach (var mesh in menus.currentMenu.gameObject.GetComponentsInChildren<TextMesh>(false))
            if (mesh.transform.parent == null || mesh.transform.parent.GetComponent<TextMesh>() == null)
                lines.Add("  " + mesh.name + ": " + mesh.text);
        return lines;
    }

    // A tap on the named object of the current menu.
    public bool Tap(string name)
    {
        // Only active MenuButtons under the current menu count. If two share a name, the first in
        // hierarchy order is touched; false means no such button is on screen.
        var button = menus.currentMenu.gameObject.GetComponentsInChildren<MenuButton>(false).FirstOrDefault(b => b.name == name);
        if (button == null)
            return false;
        button.OnTouch();
        return true;
    }
}
