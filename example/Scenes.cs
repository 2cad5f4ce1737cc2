/*
 * Builds the game's two scenes and its loadable car prefabs in code. Register, which the host
 * calls once before any scene loads, puts a lobby model and a drivable car for each of three cars
 * into Resources, makes the police car, the skull and 48 ground sections once, and stores one
 * builder per scene with SceneManager. Every load of the driving scene receives those same shared
 * objects as prefabs for its spawner and pooler. The two builders wire controllers to their
 * labels, panels and buttons through the small factories at the end.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two scenes and the prefabs, built in code as their scene and prefab files would be: the objects,
/// names, tags, children and inspector values that the scripts look up. Art is left out.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The same three names are the shop's item tags in BuildLobby and parts of the prefab paths.
    /// </summary>
    static readonly string[] cars = { "Sedan", "Sport", "Cop" };

    public static void Register()
    {
        foreach (string car in cars)
        {
            // Each car is registered twice, e.g. Prefabs/Cars/Sport(Model) for the lobby model and
            // Prefabs/Cars/Sport for the drivable car.
            Resources.Register("Prefabs/Cars/" + car + "(Model)", Model(car));
            Resources.Register("Prefabs/Cars/" + car, PlayerCar(car));
        }
        GameObject cop = Make("PoliceCar");
        // The AICollider tag, the collider and the AIController sit on the child, not on the
        // PoliceCar root.
        GameObject copCollider = Make("CopCollider", cop.transform, "AICollider");
        copCollider.AddComponent<BoxCollider>();
        copCollider.AddComponent<AIController>();
        GameObject skull = Skull();
        // One clip of 1 second is shared by every section, FirstGround included.
        AnimationClip endClip = new AnimationClip { name = "End", length = 1f };
        // Ground1 to Ground48, made once here and reused by every load of SampleScene.
        List<GameObject> sections = Enumerable.Range(1, 48).Select(i => Section("Ground" + i, endClip)).ToList();
        SceneManager.Register("Lobby", BuildLobby);
        // The lambda captures the shared prefabs and clip, so each load builds a new scene around
        // the same prefab objects.
        SceneManager.Register("SampleScene", () => BuildSampleScene(cop, skull, sections, endClip));
    }

    static void BuildLobby()
    {
        // The MainCamera tag is how Camera.main, which PrintScreen reads, finds this camera.
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        GameObject shopPanel = Make("ShopPanel");
        Text moneyText = Label("MoneyText", shopPanel.transform, "");
        // The NoMoneyPanel and the sound below are shared by the car shop and the colour shop.
        GameObject noMoney = Make("NoMoneyPanel", shopPanel.transform);
        noMoney.SetActive(false);
        AudioSource noMoneySound = Make("NoMoneySound").AddComponent<AudioSource>();

        // Made before the colours: its Start saves the first balance, which the colours' Start reads.
        ShopController shop = Make("ShopManager").AddComponent<ShopController>();
        shop.moneyText = moneyText;
        shop.noMoney = noMoney;
        shop.noMoneySound = noMoneySound;
        shop.shopItems = new List<ShopController.Shop>
        {
            new ShopController.Shop { itemTag = "Sedan", price = 0, bought = true, equipped = true },
            new ShopController.Shop { itemTag = "Sport", price = 100 },
            new ShopController.Shop { itemTag = "Cop", price = 300 },
        };
        // ConvertAll keeps order, so shopButton[i] belongs to shopItems[i]; each lambda captures
        // its own car, whose tag it passes to GetShopItem.
        shop.shopButton = shop.shopItems.ConvertAll(car => ItemButton(car.itemTag, shopPanel.transform, () => shop.GetShopItem(car.itemTag)));

        ColorController colors = Make("ColorManager").AddComponent<ColorController>();
        colors.moneyText = moneyText;
        colors.noMoney = noMoney;
        colors.noMoneySound = noMoneySound;
        colors.colorItems = new List<ColorController.Colour>
        {
            new ColorController.Colour { colorTag = "White", hex = "#FFFFFF", price = 0, bought = true, equipped = true },
            new ColorController.Colour { colorTag = "Sky", hex = "#87CEEB", price = 120 },
            new ColorController.Colour { colorTag = "Night", hex = "#202040", price = 200 },
        };
        colors.colorButton = colors.colorItems.ConvertAll(colour => ItemButton(colour.colorTag, shopPanel.transform, () => colors.setBgColor(colour.colorTag)));

        GameManager game = Make("GameManager").AddComponent<GameManager>();
        game.moneyText = moneyText;
        // SoundButton makes a new SoundManager and Sound button; GameManager and MuteSound hold
        // the same button.
        game.soundbtn = SoundButton();
        LevelSelector levels = Make("LevelSelector").AddComponent<LevelSelector>();
        // Play only switches scene; the shop and colour choices are saved by Back.
        Button("Play", null, () => levels.Select("SampleScene"));
        // Listeners run in the order added: the panel is shown, then money is loaded into the
        // lobby, then the shop animation is switched off.
        Button("Shop", null, () => shopPanel.SetActive(true), game.LoadMoneyInLobby, shop.DeactiveAnimation);
        // Back saves both shops before it hides the panel and starts the animation again.
        Button("Back", shopPanel.transform, shop.SaveShop, colors.SaveColor, () => shopPanel.SetActive(false), shop.ActiveAnimation);
        Button("Quit", null, game.QuitGame);
        // ShopPanel is switched off only after its labels, item buttons and Back were made under
        // it.
        shopPanel.SetActive(false);
    }

    static void BuildSampleScene(GameObject cop, GameObject skull, List<GameObject> sections, AnimationClip endClip)
    {
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        UIManager ui = Make("UIManager").AddComponent<UIManager>();
        ui.hitTimeCountText = Label("HitTimeText", null, " ");
        ui.EscapedText = Label("EscapedText", null, "0M");
        ui.LosePanel = Make("LosePanel");
        ui.LoseText = Label("LoseText", ui.LosePanel.transform, "BUSTED");
        // The EarnText script sits on the label under LosePanel.
        Label("EarnText", ui.LosePanel.transform, "").gameObject.AddComponent<EarnText>();

        GameObject tutorial = Make("TutorialPanel");
        TutorialManager tutorialManager = tutorial.AddComponent<TutorialManager>();
        tutorialManager.notShow = Make("DontShowAgain", tutorial.transform).AddComponent<Toggle>();
        // ClosePanel runs before the panel is hidden.
        Button("CloseTutorial", tutorial.transform, tutorialManager.ClosePanel, () => tutorial.SetActive(false));
        GameManager game = Make("GameManager").AddComponent<GameManager>();
        // The tutorial panel is left active, unlike the pause and lose panels.
        game.TutorialPanel = tutorial;
        game.soundbtn = SoundButton();
        GameObject pausePanel = Make("PausePanel");
        Button("Pause", null, game.Pause, () => pausePanel.SetActive(true));
        Button("Resume", pausePanel.transform, game.Resume, () => pausePanel.SetActive(false));

        SpawnManager spawner = Make("SpawnManager").AddComponent<SpawnManager>();
        // The cop and skull from Register are the spawner's prefabs, not objects built with this
        // scene.
        spawner.aiPrefab = cop;
        spawner.skullPrefab = skull;
        ObjectPooler pooler = Make("ObjectPooler").AddComponent<ObjectPooler>();
        // Pool tags run "1" to "48" and match Ground1 to Ground48 by index: 48 pools of size 3,
        // 144 sections in all.
        pooler.pools = sections.Select((section, i) => new ObjectPooler.Pool { tag = (i + 1).ToString(), prefab = section, size = 3 }).ToList();
        // FirstGround is built straight into the scene rather than taken from a pool.
        Section("FirstGround", endClip);
        Make("Destroy", null, "Destroy").AddComponent<BoxCollider>();
        // A skull placed at z = 10, built as the skull prefab is but as an object of this scene.
        Skull().transform.position = new Vector3(0f, 0f, 10f);
        Make("LeftButton").AddComponent<LeftTurnBtn>();
        Make("RightButton").AddComponent<RightTurnBtn>();

        AdsManager ads = Make("AdsManager").AddComponent<AdsManager>();
        LevelSelector levels = Make("LevelSelector").AddComponent<LevelSelector>();
        // Collect and Double both play an ad, save the money and return to the lobby; Home returns
        // with neither.
        Button("Collect", ui.LosePanel.transform, ads.playVideo, game.SaveMoneyInGame, () => levels.Select("Lobby"));
        Button("Double", ui.LosePanel.transform, ads.playRewardVideo, game.SaveDoubleMoneyInGame, () => levels.Select("Lobby"));
        Button("Home", ui.LosePanel.transform, () => levels.Select("Lobby"));
        // The load wakes only active objects, so the EarnText script under LosePanel gets its
        // Awake when the panel is shown, not when the scene loads.
        ui.LosePanel.SetActive(false);
        pausePanel.SetActive(false);
    }

    /// <summary>
    /// An object keeps tag Untagged unless given one; a null parent leaves it a root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        return made;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Listeners are added in argument order; a button may get none.
    /// </summary>
    static Button Button(string name, Transform parent, params UnityAction[] calls)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        foreach (UnityAction call in calls)
        {
            button.onClick.AddListener(call);
        }
        return button;
    }

    /// <summary>
    /// A shop button, named by its item's tag, with its price label and equipped mark.
    /// </summary>
    static Button ItemButton(string tag, Transform parent, UnityAction buy)
    {
        // The button is named by the item's tag, so "click Sport" in the host reaches it.
        Button button = Button(tag, parent, buy);
        Label("Price", button.transform, "");
        Make("EquippedPanel", button.transform);
        return button;
    }

    static Button SoundButton()
    {
        MuteSound mute = Make("SoundManager").AddComponent<MuteSound>();
        mute.soundbtn = Button("Sound", null, mute.MuteAllSound);
        // PrintScreen shows SoundOnIcon because its name ends in Icon.
        Make("SoundOnIcon", mute.soundbtn.transform);
        return mute.soundbtn;
    }

    static GameObject Model(string car)
    {
        // The root carries LobbyAnimation and its first child is the body, whose name PrintScreen
        // prints through GetChild(0).
        GameObject model = Make(car + "(Model)");
        model.AddComponent<LobbyAnimation>();
        Make(car + "Body", model.transform).AddComponent<MeshRenderer>();
        return model;
    }

    static GameObject PlayerCar(string car)
    {
        // The root is tagged Player; the PlayerCollider child adds a second collider, so touching
        // this car pairs both colliders with the other object's.
        GameObject root = Make(car, null, "Player");
        root.AddComponent<BoxCollider>();
        root.AddComponent<RCC_CarControllerV3>();
        root.AddComponent<KeepMoving>();
        root.AddComponent<PlayerController>();
        Make("PlayerCollider", root.transform, "PlayerCollider").AddComponent<BoxCollider>();
        return root;
    }

    static GameObject Skull()
    {
        GameObject holder = Make("Skull");
        // The script, renderer, collider and KeepRotate sit on SkullModel; the holder returned is
        // the root that is positioned.
        GameObject skull = Make("SkullModel", holder.transform);
        skull.AddComponent<Skull>();
        skull.AddComponent<MeshRenderer>();
        skull.AddComponent<BoxCollider>();
        skull.AddComponent<KeepRotate>();
        return holder;
    }

    static GameObject Section(string name, AnimationClip endClip)
    {
        GameObject section = Make(name);
        section.AddComponent<BoxCollider>();
        GroundSpawn ground = section.AddComponent<GroundSpawn>();
        // The section's own Animator and the shared end clip are handed to GroundSpawn.
        ground.animator = section.AddComponent<Animator>();
        ground.endClip = endClip;
        return section;
    }
}
