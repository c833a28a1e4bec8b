using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TalroDor.VSRATE;

/// <summary>
/// The game's scenes, built in code when SceneManager loads them: the objects that the scripts look
/// up, by their names, tags and children, the fields an inspector would set, and each button wired to
/// the method it stands for.
/// </summary>
public static class Scenes
{
    public static readonly string[] Ships = { "SpaceBee", "PhotonM", "NeedleX", "StarDagon" };

    static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
    {
        { "MainMenu", MainMenu },
        { "Hangar", Hangar },
        { "Upgrades", Upgrades },
        { "Missions", Missions },
        { "shuttleLevel", () => { } },
    };

    public static void Build(Scene scene, LoadSceneMode mode) { builders[scene.name](); }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Text Label(string name, Transform parent = null, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button Button(string name, Action onClick, Transform parent = null)
    {
        var button = Add<Button>(name, parent);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A button that carries the script whose method it calls.</summary>
    static T ButtonWith<T>(string name, Func<T, Action> method, Transform parent = null) where T : Component
    {
        var script = Add<T>(name, parent);
        script.gameObject.AddComponent<Button>().onClick.AddListener(method(script));
        return script;
    }

    /// <summary>A tutorial's Next and Close buttons.</summary>
    static void TutorButtons(Transform tutor, Action next, Action close)
    {
        Button("TutorNext", next, tutor);
        Button("TutorClose", close, tutor);
    }

    static readonly AudioClip theme = new AudioClip { name = "theme", length = 120 };

    static void Music()
    {
        var music = Obj("Music");
        music.AddComponent<NTMusic>();
        music.GetComponent<AudioSource>().clip = theme;
    }

    /// <summary>The loading cover that a scene shows as it leaves.</summary>
    static GameObject Dummy() { return Obj("Dummy", null, false); }

    static void MainMenu()
    {
        var menu = Add<MainMenu>("MainMenu");
        menu.playButton = Button("Play", null);
        menu.Dummy = Dummy();
        Music();

        var tutor = Add<TutorMenu>("Tutor");
        tutor.text = Label("TutorText", tutor.transform);
        TutorButtons(tutor.transform, tutor.NextText, tutor.CloseTutor);

        var rating = Add<RateUsManager>("RateUsManager");
        rating.email = "support@example.com";
        rating.window = Obj("RatingWindow", null, false);
        var starsManager = rating.gameObject.AddComponent<StarsManager>();
        starsManager.stars = new GameObject[5];
        for (int i = 0; i < starsManager.stars.Length; i++)
        {
            int star = i;
            starsManager.stars[i] = Button("Star" + i, () => starsManager.OnClicked(star), rating.window.transform).gameObject;
            starsManager.stars[i].AddComponent<Image>();
        }
        ButtonWith<ButtonRateUs>("WindowRateUs", b => b.OnClikedRateUs, rating.window.transform);
        ButtonWith<ButtonSendEmail>("SendEmail", b => b.OnClikedSendEmail, rating.window.transform);
        ButtonWith<ButtonClose>("CloseRating", b => b.OnClickedClose, rating.window.transform);
        Add<GraphicIgnoreRaycast>("Overlay", rating.window.transform).gameObject.AddComponent<Image>();
        var toggle = ButtonWith<ButtonShowRatingWindows>("RatingToggle", b => b.OnClicked);
        toggle.text = Label("RatingToggleLabel", toggle.transform);

        ButtonWith<URLButton>("FreeGames", b => b.FreeGamesBtn);
        ButtonWith<URLButton>("RateUs", b => b.RateUs);
    }

    static void Hangar()
    {
        Music();
        var hangar = Add<Hangar>("Hangar");
        hangar.speedLabel = Label("Speed");
        hangar.fuelLabel = Label("Fuel");
        hangar.cargoSpaceLabel = Label("Capacity");
        hangar.shipNameLabel = Label("ShipName");
        hangar.priceLabel = Label("Price");
        hangar.goldLabel = Label("Gold");
        hangar.BuyButton = Button("Buy", hangar.PressBuyButton);
        hangar.IconBuyButton = Add<Image>("BuyIcon", hangar.BuyButton.transform);
        hangar.go = Label("Go", hangar.BuyButton.transform, "GO");
        hangar.Dummy = Dummy();
        Button("ToUpgrade", hangar.ToUpgrade);

        var strip = Obj("Ships");
        strip.AddComponent<RectTransform>();
        var slider = strip.AddComponent<Slider>();
        slider.shipArr = Ships.Select((name, i) =>
        {
            var ship = Add<ShipData>(name, strip.transform);
            ship.transform.localPosition = new Vector3(800 * i, 0, 0);
            return ship;
        }).ToArray();
        slider.leftButton = Button("Left", slider.MoveLeft);
        slider.rightButton = Button("Right", slider.MoveRight);
    }

    static void Upgrades()
    {
        var upgrade = Add<Upgrade>("Upgrade");
        upgrade.gold = Label("Gold");
        upgrade.Dummy = Dummy();
        Button("ToHangar", upgrade.ToHangar);
        foreach (UpgradeElem.UpgradeTypes type in Enum.GetValues(typeof(UpgradeElem.UpgradeTypes)))
        {
            var elem = Add<UpgradeElem>(type + "Upgrade");
            elem.upgradeType = type;
            elem.type = Label(type + "Type", elem.transform, type.ToString().ToUpper());
            elem.level = Label(type + "Level", elem.transform);
            elem.price = Label(type + "Price", elem.transform);
            elem.buyButton = Button(type + "Buy", null, elem.transform);
        }

        var tutor = Add<UpgradeTutor>("Tutor");
        tutor.text = Label("TutorText", tutor.transform);
        TutorButtons(tutor.transform, tutor.NextText, tutor.CloseTutor);
    }

    static void Missions()
    {
        var missions = Add<Missions>("Missions");
        missions.gold = Label("Gold");
        missions.Dummy = Dummy();
        Button("ToHangar", missions.ToHangar);

        // A card's "Button" child holds its reward label first, which Missions sorts the cards by.
        Func<string, MissionElement.MissionsTypes, int, MissionElement> card = (name, type, slot) =>
        {
            var element = Add<MissionElement>(name);
            element.missionType = type;
            element.transform.localPosition = new Vector3(0, 300 - 300 * slot, 0);
            element.distance = Label(name + "Distance", element.transform);
            element.mass = Label(name + "Cargo", element.transform);
            var button = Button("Button", () => missions.ToGame(element), element.transform);
            element.reward = Label(name + "Reward", button.transform);
            return element;
        };
        missions.repairMission = card("RepairCard", MissionElement.MissionsTypes.repair, 0);
        missions.launchMission = card("LaunchCard", MissionElement.MissionsTypes.launch, 1);
        missions.cargoMission = card("CargoCard", MissionElement.MissionsTypes.cargo, 2);
        missions.elementsList = new List<Transform> { missions.repairMission.transform, missions.launchMission.transform, missions.cargoMission.transform };

        var tutor = Add<MissionsTutor>("Tutor");
        tutor.text = Label("TutorText", tutor.transform);
        TutorButtons(tutor.transform, tutor.NextText, tutor.CloseTutor);
    }
}
