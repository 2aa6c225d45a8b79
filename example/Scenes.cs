/*
 * Registers a builder for each of the game's scenes and, when one loads, creates that scene's
 * objects in code: a canvas, a back key, a root named Menu that carries the scene's scripts, then
 * labels, pictures, buttons, toggles, sliders and inactive prefab templates. Small helpers each
 * make one named object with one component, optionally under a parent. The builders fill the
 * scripts' public fields with those objects and wire each control's event to a handler method.
 * Player calls Register before every SceneManager.Reset and LoadScene, and its typed commands
 * reach the controls made here by object name or by the text of a child label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the scene files would: names, tags, the scripts' fields,
/// the prefabs they instantiate, and every control wired to its handler.
/// </summary>
public static class Scenes
{
    /// <summary>Where the connection check asks; nothing of the game's listens there.</summary>
    public static string ConnectionCheckAddress = "http://127.0.0.1:8765/";

    /// <summary>
    /// Each name maps to the builder method of the same name. AddScene stores it in a dictionary
    /// keyed by name, so calling Register again, as Player.Open does before every fresh start,
    /// replaces the entries instead of adding duplicates.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("GuitarScene", GuitarScene);
        SceneManager.AddScene("Tutorial", Tutorial);
        SceneManager.AddScene("PlaySongsMenu", PlaySongsMenu);
        SceneManager.AddScene("DifficultyScene", DifficultyScene);
        SceneManager.AddScene("ResultScene", ResultScene);
        SceneManager.AddScene("ResultLearnScene", ResultLearnScene);
        SceneManager.AddScene("BuyScene", BuyScene);
        SceneManager.AddScene("InstrumentsScene", InstrumentsScene);
        SceneManager.AddScene("Recordings", Recordings);
        SceneManager.AddScene("Scheduler", Scheduler);
        SceneManager.AddScene("Comercial", Comercial);
        SceneManager.AddScene("BackgroundScene", BackgroundScene);
    }

    /// <summary>
    /// Every scene object starts here. With no parent it becomes a root, and that matters in two
    /// places: a scene load destroys the roots that are not kept, along with their children, and
    /// Player.Show walks the tree down from the roots.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Sprite sprite = null, GameObject parent = null)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Button Press(string name, Action onClick, GameObject parent = null)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        // A null handler leaves the click event empty, so a caller can add the listener later,
        // once the script it calls exists. The fret buttons and the recording controls are built
        // this way.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Toggle Switch(string name, bool isOn, Action<bool> onValueChanged, GameObject parent = null)
    {
        Toggle toggle = Obj(name, parent).AddComponent<Toggle>();
        // The starting state is set before the listener is attached, so setting it while the scene
        // is being built can't reach the handler.
        toggle.isOn = isOn;
        toggle.onValueChanged.AddListener(onValueChanged);
        return toggle;
    }

    /// <summary>The canvas and the back key every scene has; a scene's own scripts sit on "Menu".</summary>
    static GameObject Menu(bool backKey = true)
    {
        Obj("Canvas").AddComponent<Canvas>();
        // All three objects are roots. Tutorial passes false and so gets no BackKey object; it has
        // an ExitButttonEvent on its Menu instead.
        if (backKey) Obj("BackKey").AddComponent<BackButtonExit>();
        return Obj("Menu");
    }

    /// <summary>Prefabs live under an inactive holder, out of the scene's look-ups, as assets do.</summary>
    static GameObject Prefab(string name)
    {
        // Each call makes its own holder, so a scene with two prefabs has two roots named Prefabs.
        // The engine's Awake skips objects that are not active in the hierarchy, and its frame
        // loop only runs active ones, so a template's scripts never wake or update.
        GameObject holder = Obj("Prefabs");
        holder.SetActive(false);
        // The template itself stays activeSelf. The engine's Clone copies activeSelf, so a copy
        // comes out active and its scripts are woken.
        return Obj(name, holder);
    }

    /// <summary>
    /// Resources.Load gives null for a missing asset, and Picture stores that as is. Player.Show
    /// then leaves the image out of its listing, since it prints only images that have a sprite.
    /// </summary>
    static Sprite Art(string path) { return Resources.Load<Sprite>(path); }

    static void GuitarScene()
    {
        // PianoTouchScript's fields are filled from objects made in this method: the recorder on
        // Menu itself, the background picture, the backgrounds sprites, the Buttons panel, the
        // Guitar and the letter labels.
        GameObject main = Menu();
        PianoTouchScript pts = main.AddComponent<PianoTouchScript>();
        pts.recorder = main.AddComponent<SongRecorder>();
        pts.Background = Picture("Background").gameObject;
        // This is the same folder BackgroundScene loads its choices from.
        pts.Backgrounds = Resources.LoadAll<Sprite>("backgrounds");

        GameObject buttons = pts.Buttons = Obj("Buttons");
        buttons.AddComponent<Animator>();
        buttons.AddComponent<Animation>();
        buttons.AddComponent<GEAnim>();
        CPanel panel = buttons.AddComponent<CPanel>();
        panel.show = "MenuShow";
        panel.hide = "MenuHide";
        // MenuPanel is a root toggle, not a child of Buttons. It starts on, and its value goes
        // straight to panel.SetActive.
        Switch("MenuPanel", true, panel.SetActive);
        Press("Songs", pts.LearnPlayButton, buttons);
        // Each name passed to SwitchScene in these handlers is one that Register adds.
        Press("Instruments", () => pts.SwitchScene("InstrumentsScene"), buttons);
        Press("Recordings", pts.ListenButton, buttons);
        Press("Scheduler", pts.SchedulerButton, buttons);
        Press("Backgrounds", () => pts.SwitchScene("BackgroundScene"), buttons);
        Press("Tutorial", () => pts.SwitchScene("Tutorial"), buttons);
        Switch("Record", false, pts.RecordingToggle, buttons);
        Switch("Letters", false, pts.LettersToggle, buttons);

        GameObject guitar = pts.Guitar = Obj("Guitar");
        guitar.AddComponent<Animator>();
        ((RectTransform)guitar.transform).rect = new Rect(2400, 400);
        GuitarPanelMovementScript mover = guitar.AddComponent<GuitarPanelMovementScript>();
        mover.GuitarPanel = guitar;
        Slider slider = Obj("Fretboard").AddComponent<Slider>();
        // The value is set before MovePanel is attached, so building the scene doesn't move the
        // panel.
        slider.value = 1;
        slider.onValueChanged.AddListener(mover.MovePanel);

        List<GameObject> letters = new List<GameObject>();
        // One child object is made per value of StringScript.Strings and named by that value. The
        // letter objects are collected in enum order and stored in pts.Letters after the loop.
        foreach (StringScript.Strings note in Enum.GetValues(typeof(StringScript.Strings)))
        {
            GameObject guitarString = Obj(note.ToString(), guitar);
            guitarString.AddComponent<Animator>();
            StringScript stringScript = guitarString.AddComponent<StringScript>();
            stringScript.note = note;
            stringScript.pts = main;
            letters.Add(Label(note + " letter", note.ToString(), guitarString).gameObject);
            GameObject tapCircle = Picture(note + " tap", null, guitarString).gameObject;
            tapCircle.AddComponent<Animator>();
            for (int fret = 0; fret < StringScript.STRING_SOUNDS_COUNT; fret++)
            {
                // Buttons are named "STRING FRET", which is exactly what Player's tap command
                // passes to Click. For a string value N and fret 3 the name is "N 3", and Click
                // finds it by exact object-name match. The click handler is added below, because
                // fretScript doesn't exist yet at this point.
                Button button = Press(note + " " + fret, null, guitarString);
                // For every FretScript object, Player.Show reads this Image's colour and reports a
                // lit fret when its alpha is above 0, so this component has to be present.
                button.gameObject.AddComponent<Image>();
                FretScript fretScript = button.gameObject.AddComponent<FretScript>();
                // Offset is the fret's index, from 0 up to STRING_SOUNDS_COUNT - 1.
                fretScript.Offset = fret;
                fretScript.String = guitarString;
                fretScript.StringController = stringScript;
                fretScript.main = main;
                fretScript.TapCircle = tapCircle;
                button.onClick.AddListener(fretScript.EventFunction);
            }
        }
        pts.Letters = letters.ToArray();

        main.AddComponent<FretHandler>();
        main.AddComponent<NotificationsScript>();
        main.AddComponent<MainAd>();
        main.AddComponent<GoogleMobileAdsDemoScript>();
        main.AddComponent<BannerAd>();
        main.AddComponent<ApplicationGlobals>();
        main.AddComponent<GEAnimSystem>();
        main.AddComponent<InternetConnectionsUtils>().address = ConnectionCheckAddress;
        AnalyticsTracker tracker = main.AddComponent<AnalyticsTracker>();
        GameObject trackers = Prefab("Analytics");
        // The three trackers are three components on one inactive Analytics template, not three
        // separate objects.
        tracker.prefabs = new[] { trackers.AddComponent<GoogleAnalyticsV3>(), trackers.AddComponent<GoogleAnalyticsV3>(), trackers.AddComponent<GoogleAnalyticsV3>() };
    }

    static void Tutorial()
    {
        GameObject menu = Menu(false);
        menu.AddComponent<ExitButttonEvent>();
        TutorialButtonHandler handler = menu.AddComponent<TutorialButtonHandler>();
        Obj("TutorialUtil").AddComponent<TutorialUtils>();
        Picture("Picture");
        Press("Left", handler.HandleLeftButton);
        Press("Right", handler.HandleRightButton);
        Press("Back", handler.HandleBackButton);
    }

    static void PlaySongsMenu()
    {
        GameObject menu = Menu();
        GameObject panel = Obj("Panel");
        panel.tag = "main-panel";
        panel.AddComponent<Animator>();
        Label("Cash", "");

        // The song button template puts an Image, a SongButton and a Button on one 600 by 60
        // object. The name, three stars, lock, price icon and price are its children, and
        // SongButton holds each of them in a field.
        GameObject prefab = Prefab("SongButton");
        ((RectTransform)prefab.transform).rect = new Rect(600, 60);
        prefab.AddComponent<Image>();
        SongButton songButton = prefab.AddComponent<SongButton>();
        songButton.button = prefab.AddComponent<Button>();
        songButton.nameLabel = Label("Name", "", prefab);
        songButton.star1field = Picture("Star1", null, prefab);
        songButton.star2field = Picture("Star2", null, prefab);
        songButton.star3field = Picture("Star3", null, prefab);
        songButton.locked = Picture("Locked", Art("Icons/locked"), prefab);
        songButton.priceIcon = Picture("PriceIcon", Art("Icons/cash"), prefab);
        songButton.price = Label("Price", "", prefab);

        GameObject songs = Obj("Songs");
        songs.AddComponent<ScrollRect>();
        // The list script gets the template, the Content object inside Songs, and every sprite in
        // the ButtonTextures folder.
        CreateScrollButtons creator = songs.AddComponent<CreateScrollButtons>();
        creator.songButton = prefab;
        creator.contentPanel = Obj("Content", songs).transform;
        creator.textures = Resources.LoadAll<Sprite>("ButtonTextures");
        Obj("CategoryController").AddComponent<CategoryController>();

        SongsMenuButtonHandler handler = menu.AddComponent<SongsMenuButtonHandler>();
        menu.AddComponent<PlaySongsAd>();
        menu.AddComponent<GoogleMobileAdsDemoScript>();
        Press("Back", handler.BackButton);
        Press("Category0", handler.Category0Button);
        Press("Category1", handler.Category1Button);
        Press("Category2", handler.Category2Button);
        Press("Category3", handler.Category3Button);
    }

    static void DifficultyScene()
    {
        DifficultySceneButtonHandler handler = Menu().AddComponent<DifficultySceneButtonHandler>();
        string[] modes = { "Learn", "Play", "Listen" };
        for (int mode = 1; mode <= 3; mode++)
        {
            // The loop variable is copied into chosen so that each lambda gets its own value. A C#
            // for-loop variable is one variable for the whole loop, so capturing mode directly
            // would make every button call handleModeButton(4), its value after the loop ends.
            int chosen = mode;
            // The label is a child of the button, so Player's "click Learn" finds Mode1 through
            // the label's text, because no object is named Learn. modes[mode - 1] maps modes 1 to
            // 3 onto array indices 0 to 2.
            Label("Mode" + mode + "Label", modes[mode - 1], Press("Mode" + mode, () => handler.handleModeButton(chosen)).gameObject);
        }
        for (int level = 1; level <= 6; level++)
        {
            int chosen = level;
            // Level buttons are labelled 1 to 6. "click 3" matches no object name, falls back to
            // level3 through its label, and calls handleDifficulty(3).
            Label("level" + level + "Label", level.ToString(), Press("level" + level, () => handler.handleDifficulty(chosen)).gameObject);
        }
        Press("Back", handler.handleBackButton);
    }

    static void ResultScene()
    {
        GameObject menu = Menu();
        // The labels start empty and the stars have no sprite, so Player.Show lists the enabled
        // labels but skips the stars until something gives them a sprite.
        foreach (string name in new[] { "SongTitle", "Author", "Percentage", "Cash" }) Label(name, "");
        foreach (string name in new[] { "Star1", "Star2", "Star3" }) Picture(name);
        menu.AddComponent<ResultSceneUtils>();
        ResultSceneButtonHandler handler = menu.AddComponent<ResultSceneButtonHandler>();
        Press("Back", handler.HandleBackButton);
        Press("Repeat", handler.HandleRepeatButton);
    }

    static void ResultLearnScene()
    {
        GameObject menu = Menu();
        Label("SongTitle", "");
        Label("Author", "");
        ResultLearnButtonHandler handler = menu.AddComponent<ResultLearnButtonHandler>();
        Press("Back", handler.HandleBackButton);
        Press("PlayMode", handler.HandlePlayModeButton);
        Press("Repeat", handler.HandleRepeatButton);
        Press("TryAnother", handler.HandleTryAnother);
    }

    static void BuyScene()
    {
        GameObject menu = Menu();
        foreach (string name in new[] { "Cash", "Price", "SongTitle", "Author" }) Label(name, "");
        BuyMenuButtonHandler handler = menu.AddComponent<BuyMenuButtonHandler>();
        Press("BuyButton", handler.BuyButton);
        Press("Back", handler.BackButton);
    }

    static void InstrumentsScene()
    {
        GameObject menu = Menu();
        Label("Cash", "");

        // This follows the song button template, with an icon in place of the stars and the price.
        GameObject prefab = Prefab("InstrumentButton");
        prefab.AddComponent<Image>();
        InstrumentButton instrumentButton = prefab.AddComponent<InstrumentButton>();
        instrumentButton.button = prefab.AddComponent<Button>();
        instrumentButton.nameLabel = Label("Name", "", prefab);
        instrumentButton.image = Picture("Icon", null, prefab);
        instrumentButton.locked = Picture("Locked", Art("Icons/locked"), prefab);

        GameObject scrollView = Obj("ScrollView");
        scrollView.AddComponent<ScrollRect>();
        CreateScrollInstruments creator = scrollView.AddComponent<CreateScrollInstruments>();
        creator.instrumentButton = prefab;
        creator.contentPanel = Obj("Content", scrollView).transform;
        creator.textures = Resources.LoadAll<Sprite>("ButtonTextures");
        Obj("InstrumentController").AddComponent<InstrumentInitializer>();

        InstrumentMenuButtonHandler handler = menu.AddComponent<InstrumentMenuButtonHandler>();
        Press("Left", handler.HandleLeftButton);
        Press("Right", handler.HandleRightButton);
        Press("Back", handler.HandleBackButton);
    }

    static void Recordings()
    {
        GameObject menu = Menu();
        // MusicPlayer looks these buttons up when it plays.
        Button play = Press("Play", null), pause = Press("Pause", null), delete = Press("Delete", null);
        Obj("Player").AddComponent<MusicPlayer>();

        GameObject prefab = Prefab("RecordingButton");
        prefab.AddComponent<Image>();
        RecordingButton recordingButton = prefab.AddComponent<RecordingButton>();
        recordingButton.button = prefab.AddComponent<Button>();
        recordingButton.nameLabel = Label("Name", "", prefab);

        GameObject scrollView = Obj("ScrollView");
        scrollView.AddComponent<ScrollRect>();
        CreateScrollRecordings creator = scrollView.AddComponent<CreateScrollRecordings>();
        creator.recordingsButton = prefab;
        creator.contentPanel = Obj("Content", scrollView).transform;
        Obj("RecordingsManager").AddComponent<RecordingsInitializer>();

        YourRecordingButtonHander handler = menu.AddComponent<YourRecordingButtonHander>();
        // The three buttons were made with no handler because YourRecordingButtonHander is only
        // added just above. Each one gets its listener here.
        play.onClick.AddListener(handler.HandlePlayButton);
        pause.onClick.AddListener(handler.HandlePauseButton);
        delete.onClick.AddListener(handler.HandleDeleteButton);
        Press("Back", handler.HandleBackButton);
    }

    static void Scheduler()
    {
        SchedulerButtonHandler handler = Menu().AddComponent<SchedulerButtonHandler>();
        // Seven days, numbered 0 to 6, each get a Check button labelled No, plus a holder with an
        // Hour label and a slider. chosen is a per-iteration copy, for the same reason as in
        // DifficultyScene.
        for (int day = 0; day < 7; day++)
        {
            int chosen = day;
            Label("Check" + day + "Label", "No", Press("Check" + day, () => handler.HandleDayButton(chosen)).gameObject);
            GameObject holder = Obj("SliderHolder" + day);
            Label("Hour" + day, "", holder);
            // The slider's new value is dropped: the listener passes only the day index, so
            // HandleSliderChangeValue learns which day changed but not what it changed to.
            Obj("Slider" + day, holder).AddComponent<Slider>().onValueChanged.AddListener(value => handler.HandleSliderChangeValue(chosen));
        }
        Press("Back", handler.HandleBackButton);
    }

    static void Comercial()
    {
        GameObject menu = Menu();
        Label("Title", "Watch an ad for 5 cash");
        Picture("Note", Art("Icons/cash")).gameObject.AddComponent<CanvasRenderer>();
        ComercialSceneUtils utils = menu.AddComponent<ComercialSceneUtils>();
        Press("Continue", utils.continueButtonHandler).gameObject.AddComponent<CanvasRenderer>();
        Press("Exit", utils.exitButtonHandler).gameObject.AddComponent<CanvasRenderer>();
    }

    static void BackgroundScene()
    {
        GameObject menu = Menu();
        GameObject panel = Obj("Panel");
        panel.tag = "main-panel";
        panel.AddComponent<Animator>();
        BackgroundSelector selector = menu.AddComponent<BackgroundSelector>();
        // One picture is made per sprite in the backgrounds folder, as a child of Panel. An empty
        // folder gives an empty BackgroundObjects array and no pictures.
        Sprite[] backgrounds = Resources.LoadAll<Sprite>("backgrounds");
        selector.BackgroundObjects = new GameObject[backgrounds.Length];
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // chosen keeps each button's own index, so clicking Background2 calls OnApply(2).
            int chosen = i;
            GameObject background = selector.BackgroundObjects[i] = Picture("Background" + i, backgrounds[i], panel).gameObject;
            // Player.Show checks for a Button before it checks for an Image, so these pictures are
            // listed as buttons, for example [Background2], rather than by their sprite.
            background.AddComponent<Button>().onClick.AddListener(() => selector.OnApply(chosen));
        }
        selector.Border = Picture("Border", Art("Icons/border"), panel).gameObject;
        Switch("Random", false, selector.SetIsRandomFlag);
        // Back goes through the selector's LoadScene with GuitarScene, not through a separate
        // handler script.
        Press("Back", () => selector.LoadScene("GuitarScene"));
    }
}
