/*
 * Maps each scene name to a builder that creates that scene's objects. Each builder makes
 * GameObjects with Obj, adds the components the game scripts look up by name or type, sets private
 * serialized fields by reflection, and adds the script method as each Button's click listener.
 * Classic and multiplayer share Game, and the player count picks the layout.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes, built as the Unity editor would have laid them out: the objects with the names the
// scripts find, their serialized values, and each button wired to its script's method.
public static class Scenes
{
    public static void Register()
    {
        // Builders are stored as delegates and not called here, so each load builds fresh objects;
        // the lambdas bind the player count for the two game scenes.
        Engine.Scenes[SceneNames.Menu] = Menu;
        Engine.Scenes[SceneNames.ClassicGame] = () => Game(1);
        Engine.Scenes[SceneNames.MultiGame] = () => Game(2);
        Engine.Scenes[SceneNames.Statistic] = Statistic;
        Engine.Scenes[SceneNames.MultiSettings] = MultiSettings;
        Engine.Scenes[SceneNames.LoadScene] = LoadScene;
        // This key is a literal, not a SceneNames member, so typed scene commands must use exactly
        // "Privacy".
        Engine.Scenes["Privacy"] = Privacy;
    }

    private static void Game(int numPlayers)
    {
        Obj("Main Camera").AddComponent<Camera>();
        Obj("FadingDialog").AddComponent<FadingDialog>();
        Obj("GameServicesImpl").AddComponent<GameServicesImpl>();

        var canvasInterface = Obj("CanvasInterface");
        canvasInterface.AddComponent<CanvasGroup>();
        var game = canvasInterface.AddComponent<GameController>();
        // The field name must match the private field exactly: GetField returns null for any other
        // name, and SetValue on that null throws.
        Serialize(game, "numPlayers", numPlayers);
        Serialize(game, "clipNoLetter", Clip("no_letter"));
        Serialize(game, "clipCash", Clip("cash"));

        var phraseBoard = Obj("PhraseBoard").AddComponent<PhraseBoard>();
        // PhraseBoard.ShowPhrase writes to the Text on its own object, so the Text goes on the
        // same object.
        phraseBoard.gameObject.AddComponent<Text>();
        Transform ci = canvasInterface.transform;
        // In multiplayer the spin and solve buttons sit one level deeper, so their path is
        // "CanvasInterface/ButtonPanel/SpinButton"; in single player they hang directly under
        // CanvasInterface.
        Transform buttons = numPlayers > 1 ? Obj("ButtonPanel", ci).transform : ci;
        Button("SpinButton", buttons, game.SpinWheelButton);
        Button("SolveButton", buttons, game.SolveButtonClick);
        if (numPlayers > 1)
        {
            Button("PassButton", buttons, game.PassButton);
        }
        else
        {
            Button("RespinButton", ci, game.RespinButtonClick).gameObject.AddComponent<Image>();
            Button("HintButton", ci, game.HintButtonClick);
            // Objects made inactive here start hidden, so Show leaves them out until a script
            // activates them.
            Label("CoinsEmptyText", ci, "Not enough coins").gameObject.SetActive(false);
        }
        // Confirming and deleting in solve mode go straight to PhraseBoard, not GameController.
        Button("YesSolveButton", ci, phraseBoard.CheckAnswer).gameObject.SetActive(false);
        Button("CancelSolveButton", ci, game.CancelSolveButtonClick).gameObject.SetActive(false);
        Button("BackSolveButton", ci, phraseBoard.RemoveLastLetter).gameObject.SetActive(false);

        var panelLetter = Obj("PanelLetter", Obj("CanvasLetters").transform);
        panelLetter.AddComponent<LettersManager>();
        // One child a letter, A to Z, each named by its letter: Letter.Value is the object's name,
        // and LettersManager.Awake collects these 26 children.
        for (char c = 'A'; c <= 'Z'; c++)
        {
            var letter = Obj(c.ToString(), panelLetter.transform).AddComponent<Letter>();
            // Letter.Click reaches the LettersManager through GetComponentInParent, which finds it
            // on PanelLetter.
            Button(letter.gameObject, letter.Click);
        }

        var wheel = Obj("Wheel").AddComponent<Wheel>();
        wheel.MoveCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        Serialize(wheel, "num_players", numPlayers);
        Serialize(wheel, "clipWheelTick", Clip("wheel_tick"));
        wheel.gameObject.AddComponent<Animator>();
        wheel.gameObject.AddComponent<SpriteRenderer>();
        // The 2.5 radius gives the wheel an area that a press can hit.
        wheel.gameObject.AddComponent<CircleCollider2D>().radius = 2.5f;
        Obj("Pointerwheel").AddComponent<Animator>();
        Obj("Trianglewheel").AddComponent<Animator>();
        Label("Text", Obj("MessageBoard").transform, "");

        var dialogVowel = Obj("DialogVowel", Obj("DialogInterface").transform);
        dialogVowel.AddComponent<CanvasGroup>();
        dialogVowel.SetActive(false);
        Button("BuyButton", dialogVowel.transform, game.BuyVowelUsingCoins);
        Button("ExitButton", dialogVowel.transform, game.ExitDialogBuyVowel);

        var canvasPanels = Obj("CanvasPanels");
        // GameManager.Awake finds this object by the name "CanvasPanels", so the name must stay.
        Serialize(canvasPanels.AddComponent<GameManager>(), "numPlayers", numPlayers);
        // The names must match GameManager.ShowPoints: single player looks up "Points" and "Coins"
        // by name, while multiplayer walks the children in order, so all four player labels exist
        // and ShowPoints hides those past the match's player count.
        string[] panels = numPlayers > 1 ? new[] { "Player1", "Player2", "Player3", "Player4" } : new[] { "Points", "Coins" };
        foreach (string panel in panels)
        {
            Label(panel, canvasPanels.transform, "");
        }
    }

    private static void Statistic()
    {
        Obj("FadingDialog").AddComponent<FadingDialog>();
        Obj("GameServicesImpl").AddComponent<GameServicesImpl>();
        var canvas = Obj("StatisticCanvas");
        canvas.AddComponent<CanvasGroup>();
        var statistic = canvas.AddComponent<StatisticController>();
        var results = Obj("ResultPanel", canvas.transform).transform;
        foreach (string name in new[] { "WonNumber", "PointsNumber", "RoundRecord", "CoinsNumber" })
        {
            Label(name, results, "");
        }
        var wheels = Obj("WheelPanel", canvas.transform).transform;
        // One panel a stage, named like "BronzeWheelPanel", in the order of
        // HelperConstants.StagesNames.
        foreach (string name in HelperConstants.StagesNames)
        {
            var panel = Obj(name + "WheelPanel", wheels);
            panel.AddComponent<Image>();
            Obj("WheelImage", panel.transform).AddComponent<Image>();
            Label("UnlockPoints", panel.transform, "").gameObject.SetActive(false);
            Button("UnlockButton", panel.transform, statistic.UnlockDialogOpen).gameObject.SetActive(false);
        }
        Label("CoinsEmptyText", canvas.transform, "Not enough coins").gameObject.SetActive(false);
        Button("ShopButton", canvas.transform, statistic.ShopOpen);
        Button("BackButton", canvas.transform, statistic.BackToMainMenu);

        var dialogs = Obj("DialogInterface").transform;
        var unlock = Obj("DialogUnlock", dialogs);
        unlock.AddComponent<CanvasGroup>();
        unlock.SetActive(false);
        Label("DialogUnlockTitle", unlock.transform, "");
        Label("DialogUnlockNeeded", unlock.transform, "");
        // CoinTxt is a child of the unlock button, so its path ends "DialogUnlockButton/CoinTxt".
        Label("CoinTxt", Button("DialogUnlockButton", unlock.transform, statistic.Unlock).transform, "");
        Label("DialogUnlockText3", unlock.transform, "or unlock it with coins").gameObject.SetActive(false);
        // Both dialogs have a child named CloseButton; only the parent in the path tells them
        // apart, as in "DialogInterface/DialogShop/CloseButton".
        Button("CloseButton", unlock.transform, statistic.UnlockDialogClose);
        var shop = Obj("DialogShop", dialogs);
        shop.AddComponent<CanvasGroup>();
        shop.SetActive(false);
        Button("CloseButton", shop.transform, statistic.DialogShopClose);
    }

    private static void LoadScene()
    {
        Obj("LoadProgressBar").AddComponent<Slider>();
        // A null parent leaves RoundNumber at the root of the scene.
        Label("RoundNumber", null, "");
        Obj("SceneLoader").AddComponent<SceneLoader>();
    }

    private static void MultiSettings()
    {
        var settings = Obj("MultiSettings").AddComponent<MultiSettingsController>();
        var slider = Obj("PlayersSlider", settings.transform).AddComponent<Slider>();
        // Range 2 to 4 with whole numbers; MultiSettingsController casts the value to int as the
        // player count.
        slider.minValue = 2;
        slider.maxValue = 4;
        slider.wholeNumbers = true;
        slider.value = 2;
        Label("Value", slider.transform, "2").gameObject.AddComponent<SliderValueText>();
        Button("StartButton", settings.transform, settings.StartMultiGame);
    }

    private static void Menu()
    {
        // The menu holds only the rate panel, whose three buttons call RatePanelController.
        var rate = Obj("RatePanel").AddComponent<RatePanelController>();
        var panel = Obj("Panel", rate.transform).transform;
        Button("Rate", panel, rate.Rate);
        Button("Later", panel, rate.Later);
        Button("Never", panel, rate.Never);
    }

    private static void Privacy()
    {
        var privacy = Obj("PrivacyDialog").AddComponent<PrivacyDialogController>();
        Transform p = privacy.transform;
        // The text sits four levels down: ScrollView/Viewport/Content/CookiesContent under the
        // dialog.
        Label("CookiesContent", Obj("Content", Obj("Viewport", Obj("ScrollView", p).transform).transform).transform,
            Localize.GetLocalizedString("CookiesContent"));
        Button("PersonalizeButton", p, privacy.PersonalizeAdsClick);
        Button("NonPersonalizeButton", p, privacy.ShowNonPersonalizeContent);
        Label("Text", Button("MoreButton", p, privacy.ShowLearnHowContent).transform, Localize.GetLocalizedString("LearnHowBtn"));
        // Agree and Back start inactive.
        Button("AgreeButton", p, privacy.NonPersonalizeAdsClick).gameObject.SetActive(false);
        Button("BackButton", p, privacy.BackButtonClick).gameObject.SetActive(false);
    }

    private static GameObject Obj(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        // Setting a null parent leaves the object at the root.
        gameObject.transform.parent = parent;
        return gameObject;
    }

    private static Text Label(string name, Transform parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Button Button(string name, Transform parent, Action onClick) => Button(Obj(name, parent), onClick);

    private static Button Button(GameObject gameObject, Action onClick)
    {
        var button = gameObject.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The clip has a name and no audio data.
    /// </summary>
    private static AudioClip Clip(string name) => new AudioClip { name = name };

    // Sets a [SerializeField] private field, as the scene file does.
    private static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
