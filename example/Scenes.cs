// The seven scenes, laid out as the engine would load them from their scene files: objects, their
// components and the scripts' fields, and the input wiring of each object (as the scenes' event
// triggers and buttons give it). Positions are local to the Canvas at (0, 0) unless a parent is given.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject canvas;
    static readonly Color Grey = new Color32(128, 128, 128, 255);

    public static void Register()
    {
        Engine.Register("MainMenu", MainMenu);
        Engine.Register("SelectionScene", Selection);
        Engine.Register("GamePlay1", GamePlay1);
        Engine.Register("GamePlay2", GamePlay2);
        Engine.Register("GamePlay3", GamePlay3);
        Engine.Register("GamePlay4", GamePlay4);
        Engine.Register("FinalScreen", Final);
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.SetParent((parent ?? canvas).transform);
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static Image Img(GameObject o, bool on = true)
    {
        var image = o.AddComponent<Image>();
        image.enabled = on;
        return image;
    }

    static BoxCollider2D Box(GameObject o, float size, bool on = true)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.enabled = on;
        return box;
    }

    static T Tween<T>(GameObject o, Vector3 from, Vector3 to, bool playing, float duration = 0.5f) where T : UITweener, new()
    {
        var tween = o.AddComponent<T>();
        typeof(T).GetField("from").SetValue(tween, from);
        typeof(T).GetField("to").SetValue(tween, to);
        tween.duration = duration;
        tween.enabled = playing;
        return tween;
    }

    static Wiring Wire(GameObject o) => o.GetComponent<Wiring>() ?? o.AddComponent<Wiring>();

    static void OnClick(GameObject o, Action<RectTransform> click) => Wire(o).click = click;

    static void OnDrag(GameObject o, TouchTools tools)
    {
        var w = Wire(o);
        w.begin = tools.BeginDrag;
        w.drag = tools.Drag;
        w.end = tools.EndDrag;
    }

    /// <summary>What every scene has: the canvas, sound effects, the fade and the settings buttons; the
    /// hand hint and the stars in the treatment scenes.</summary>
    static EasyTween Basics(bool treatment)
    {
        canvas = new GameObject("Canvas");
        var effects = Obj("SoundEffects");
        effects.AddComponent<AudioSource>();
        var play = effects.AddComponent<SoundEffectPlay>();
        foreach (var field in typeof(SoundEffectPlay).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(play, new AudioClip { name = field.Name });
        var fade = Obj("Fade");
        Img(fade);
        Obj("SettingButton", 260, 400).AddComponent<Button>();
        foreach (var name in new[] { "HomeButton", "SoundButton" })
        {
            var b = Obj(name, 260, 400);
            Img(b);
            b.AddComponent<Button>();
        }
        if (treatment)
        {
            var hint = Obj("HandHint", -200, -400);
            Img(hint);
            Tween<TweenPosition>(hint, new Vector3(-200, -400), new Vector3(-150, -350), true).style = UITweener.Style.PingPong;
            Obj("StarParticles").AddComponent<ParticleSystem>();
        }
        return fade.AddComponent<EasyTween>();
    }

    static void Settings(Action<RectTransform> music, Action settings, Action home)
    {
        OnClick(GameObject.Find("SoundButton"), music);
        OnClick(GameObject.Find("SettingButton"), _ => settings());
        OnClick(GameObject.Find("HomeButton"), _ => home());
    }

    static GameObject SlideIn(string name, float x, float y, float toX, float toY)
    {
        var o = Obj(name, x, y);
        Tween<TweenPosition>(o, new Vector3(x, y), new Vector3(toX, toY), false, 0.3f);
        return o;
    }

    static void MainMenu()
    {
        var fade = Basics(false);
        var music = new GameObject("BackgroundMusic");
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroy>();
        var menu = Obj("MainMenu").AddComponent<MainMenuScript>();
        menu.FadeObject = fade.gameObject;
        fade.onShown = menu.LoadScene;
        menu.character = SlideIn("Character", -600, 0, -150, 0);
        OnClick(SlideIn("Play", 0, -700, 0, -200), _ => menu.PlayButtonPress());
        OnClick(SlideIn("RateAppButton", -700, -400, -150, -400), _ => menu.RateApp());
        OnClick(SlideIn("MoreAppButton", 700, -400, 150, -400), _ => menu.MoreApps());
        OnClick(Obj("PrivacyButton", 0, -500), _ => menu.PrivacyClicked());
    }

    static void Selection()
    {
        var fade = Basics(false);
        var selection = Obj("Selection").AddComponent<SelectionScene>();
        selection.FadeObj = fade.gameObject;
        fade.onShown = selection.LoadScene;
        selection.CharacterBar = Obj("CharacterBar");
        for (int n = 1; n <= 3; n++)
        {
            int patient = n;
            var character = Obj("Character" + n, -900, 100, selection.CharacterBar);
            Img(Obj("anim" + n, 0, 0, character), false);
            var name = Obj("CharacterName" + n, -177, -250, selection.CharacterBar);
            name.AddComponent<Button>().interactable = n < 3;
            OnClick(name, _ => selection.CharacterSelected(patient));
            var popup = Obj("Popup" + n, 150, 300);
            popup.transform.localScale = Vector3.zero;
            Obj("Text" + n, 0, 0, popup).AddComponent<Text>();
        }
        OnClick(Obj("InAppButton", 0, -450), _ => selection.UnlockCharacter3Function());
        foreach (var (name, x) in new[] { ("LeftArrow", -280f), ("RightArrow", 280f) })
        {
            var arrow = Obj(name, x, 100);
            Img(arrow);
            arrow.AddComponent<Button>();
            OnClick(arrow, _ => { if (name == "LeftArrow") selection.LeftArrow(arrow); else selection.RightArrow(arrow); });
        }
        Settings(selection.musicButton, selection.settingBtnClick, selection.backButton);
    }

    /// <summary>The treatment scenes' controller, with its fade and settings buttons wired.</summary>
    static TouchTools Controller(EasyTween fade)
    {
        var tools = Obj("ControllerObject").AddComponent<TouchTools>();
        tools.FadeObj = fade.gameObject;
        fade.onShown = tools.LoadScene;
        Settings(tools.musicButton, tools.settingBtnClick, tools.HomeButton);
        return tools;
    }

    /// <summary>A tray at its home position, with its moving copy on the same spot (image off, collider on).</summary>
    static GameObject Tray(TouchTools tools, string tray, string copy, float x, float y, bool open)
    {
        var t = Obj(tray, x, y);
        var image = Img(t);
        if (!open) { t.tag = "NotMove"; image.color = Grey; }
        OnDrag(t, tools);
        var c = Obj(copy, x, y);
        Img(c, false);
        Box(c, 60);
        return c;
    }

    static GameObject Target(string name, float x, float y, float size, bool on = true)
    {
        var o = Obj(name, x, y);
        o.AddComponent<CollisionCheck>();
        Box(o, size, on);
        return o;
    }

    static CharacterAnimation Patient()
    {
        var patient = Obj("Patient", -150, 300);
        var animation = patient.AddComponent<CharacterAnimation>();
        animation.Character = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var face = Obj("Face" + (i + 1), 0, 0, patient);
            Img(face);
            foreach (var part in new[] { "EyeClose", "smile", "Pain" }) Img(Obj(part, 0, 0, face), false);
            face.SetActive(false);
            animation.Character[i] = face;
        }
        return animation;
    }

    static void GamePlay1()
    {
        var tools = Controller(Basics(true));
        Patient();
        Tray(tools, "TrayOxygenMask", "movingOxygenMask", -212, -468, true);
        tools.Tool1 = GameObject.Find("TrayOxygenMask");
        var cuff = Tray(tools, "TrayBloodPressure", "movingBpTool", -91, -537, false);
        Obj("BPText", 0, 0, cuff).AddComponent<Text>().enabled = false;
        Tray(tools, "TrayThermometer", "movingThermometer", -13, -468, false);
        Tray(tools, "TraySthetoscope", "movingSthethCable", 207, -455, false);
        Target("OxygenColl", 0, 150, 100);
        Target("BpCollider", 30, -250, 100, false);
        Target("TemperatueColl", 0, 300, 100, false);
        Target("SthethColl", 38, -80, 100, false);
        var oxygen = Obj("OxygenParticles", -13, 150);
        Obj("OxygenLeft", -20, 0, oxygen).AddComponent<ParticleSystem>();
        Obj("OxygenRight", 20, 0, oxygen).AddComponent<ParticleSystem>();
        var back = Obj("thermometerBack", 250, 600);
        Img(back);
        Tween<TweenPosition>(back, new Vector3(250, 600), new Vector3(250, 250), false);
        var bar = Obj("thermometerBar", 0, 0, back);
        Img(bar);
        bar.transform.localScale = new Vector3(1, 0, 1);
        Tween<TweenScale>(bar, new Vector3(1, 0), new Vector3(1, 0.7f), false, 1);
        var machine = Obj("SthethoscopeMachine", 600, -300);
        Tween<TweenPosition>(machine, new Vector3(600, -300), new Vector3(0, -300), false);
        Img(Obj("MachineScreen", 0, 20, machine));
        Img(Obj("MachineHeart", 0, -20, machine));
    }

    /// <summary>The arm and belt that the blood draw and the treatment share.</summary>
    static TouchTools Arm()
    {
        var tools = Controller(Basics(true));
        var hand = Obj("Character", 150, 100);
        Img(hand);
        OnClick(hand, tools.HandPressFunction);
        Img(Obj("Veins", 150, 100), false);
        Img(Obj("TapHere", 150, 150), false);
        var cotton = Target("CottonMedicine", 120, 150, 100);
        Img(cotton, false);
        var belt1 = Tray(tools, "BeltTray", "movingBelt1", -235, -500, true);
        tools.Tool1 = GameObject.Find("BeltTray");
        Wire(belt1).drag = tools.beltStretchFunction;
        var belt2 = Target("movingBelt2", 0, 380, 100);
        Img(belt2, false);
        Tween<TweenPosition>(belt2, new Vector3(0, 380), new Vector3(30, 380), false);
        Wire(belt2).drag = tools.beltShrinkFunction;
        return tools;
    }

    static void GamePlay2()
    {
        var tools = Arm();
        var patient = Patient();
        var panel = Obj("Tool1", 0, -800);
        Img(panel);
        Tween<TweenPosition>(panel, new Vector3(0, -800), new Vector3(0, -500), true);
        Tray(tools, "CottonTray", "movingCotton", -20, -489, false);
        var syringe = Tray(tools, "SyrengeTray", "movingSyrenge", 157, -509, false);
        Wire(syringe).drag = tools.SyrengeMoveOut;
        Wire(GameObject.Find("SyrengeTray")).end += _ => patient.PainAnimation();
        var bottle = Tray(tools, "BloodBottleTray", "movingBloodBottle", 235, -489, false);
        bottle.tag = "NotMove";
        OnDrag(bottle, tools);
        Target("SyrengeColl", 0, -40, 60);
        Target("BloodBottleColl", 200, -300, 60);
        var bag = Target("Medicine_bag", -600, -250, 80);
        Img(bag);
        Tween<TweenPosition>(bag, new Vector3(-600, -250), new Vector3(-150, -250), false);
    }

    /// <summary>A syringe group: the needle's collider, the plunger handle (wired to its drag) and the fluid.</summary>
    static GameObject Syringe(TouchTools tools, string name, float x, float y, Action<RectTransform> handleDrag)
    {
        var syringe = Obj(name, x, y);
        syringe.transform.angle = 90;
        Img(syringe);
        OnDrag(syringe, tools);
        Box(Obj("injection", 0, 0, syringe), 40);
        var handle = Obj("injectionHandle", 0, 63, syringe);
        Img(handle);
        Wire(handle).drag = handleDrag;
        Img(Obj("injectionFluid", 0, 0, syringe)).transform.localScale = new Vector3(1, 0, 1);
        tools.movingInjectionGp1 = syringe;
        Obj("InjectionSound").AddComponent<AudioSource>();
        return syringe;
    }

    static void GamePlay3()
    {
        var tools = Controller(Basics(true));
        tools.Tool1 = Syringe(tools, "movingInjection", 99, 10, tools.injectionFillingDrag);
        Img(Target("StandBottle", -95, 300, 80));
        var glass = Target("glass", -132, 28, 60, false);
        glass.tag = "NotMove";
        Img(glass);
        OnDrag(glass, tools);
        var blood = Obj("blood", 0, -50, glass);
        Box(blood, 30);
        blood.transform.localScale = Vector3.zero;
        Img(Target("machineGlass", 200, -300, 120), false);

        var view = Obj("BloodParticleTesting");
        Img(view);
        var cells = Obj("Cells", 0, 0, view);
        cells.AddComponent<CellsMove>();
        for (int i = 1; i <= 9; i++)
            Img(Obj(i <= 3 ? "whiteCell" + i : "RedCell" + (i - 3), 40 * i - 200, 30 * i - 150, cells));
        var mask = Obj("Mask", 0, 0, view);
        Img(mask);
        var joystick = Obj("Joystick", -200, -400, view);
        Img(joystick);
        var stick = joystick.AddComponent<TouchController>();
        Wire(joystick).begin = _ => stick.Hold(true);
        Wire(joystick).end = _ => stick.Hold(false);
        var controller = view.AddComponent<ControllerScript>();
        controller.Controller = stick;
        controller.maskImage = mask;
        OnClick(Obj("BackButton", -250, 450, view), _ => tools.BackButtonTestingScene());
        view.SetActive(false);
        tools.BloodParticleTesting = view;

        var popup = Obj("Popup", 0, 0);
        Img(popup);
        popup.transform.localScale = Vector3.zero;
        Tween<TweenScale>(popup, Vector3.zero, Vector3.one, false, 0.3f);
        OnClick(Obj("NextButton", 0, -100, popup), _ => tools.CallGamePlay4());
    }

    static void GamePlay4()
    {
        var tools = Arm();
        Tray(tools, "CottonTray2", "movingCotton2", -20, -489, false);
        var tray = Obj("InjectionTray", 241, 33);
        tray.tag = "NotMove";
        Img(tray);
        OnDrag(tray, tools);
        Syringe(tools, "movingInjection2", 241, 33, tools.injectionFillingDrag2).SetActive(false);
        Img(Target("MedicineTray", 250, -250, 80)).color = Grey;
        Target("InjectionColl", 0, 40, 80, false);
    }

    static void Final()
    {
        var fade = Basics(false);
        var final = Obj("Final").AddComponent<FinalScreen>();
        final.FadeObj = fade.gameObject;
        Img(Obj("Character", -150, 0));
        Img(Obj("anim", -150, 0), false);
        var popup = Obj("Popup", 150, 300);
        Img(popup);
        popup.transform.localScale = Vector3.zero;
        Tween<TweenScale>(popup, Vector3.zero, Vector3.one, true, 0.3f);
        Obj("PopupText", 0, 0, popup).AddComponent<Text>();
        Obj("Sparkles").AddComponent<ParticleSystem>();
        final.CongratesScreen = Obj("CongratesScreen");
        final.CongratesScreen.SetActive(false);
        Settings(final.musicButton, final.settingBtnClick, final.HomeButton);
    }
}
