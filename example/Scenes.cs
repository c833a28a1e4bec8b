using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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

    /// <summary>The loading cover that a scene shows as it leaves.</summary>
    static GameObject Dummy() { return Obj("Dummy", null, false); }

    static void MainMenu()
    {
        var menu = Add<MainMenu>("MainMenu");
        menu.playButton = Button("Play", null);
        menu.Dummy = Dummy();
    }

    static void Hangar()
    {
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
}
