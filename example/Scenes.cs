// The host's part: the three scenes of the build list, built in code as the Unity scenes would hold
// them, with their serialized fields set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// There are twelve sign names; Play builds a field name and a capitalized prefab name from
    /// each of them.
    /// </summary>
    static readonly string[] signs = { "aries", "taurus", "gemini", "cancer", "leo", "virgo", "libra", "scorpio", "sagittarius", "capricorn", "aquarius", "pisces" };

    // Resets the engine, puts the scenes in the build list and loads the menu
    public static void Boot()
    {
        // Reset runs first, so the old scene's scripts get OnDisable, and stored prefs and the
        // Firestore store start empty; calling Boot again restarts the game.
        Engine.Reset();
        SceneManager.buildList.Clear();
        // A scene's build index is its position in this list: 0 is the menu, 1 the hunt scene,
        // Play(false), and 2 the infinite scene, Play(true).
        SceneManager.buildList.AddRange(new Action[] { Menu, () => Play(false), () => Play(true) });
        // LoadScene only marks the scene as pending; Frame(0) then loads it and runs Awake,
        // OnEnable, Start and one Update without moving game time.
        SceneManager.LoadScene(SceneTags.menuScene);
        Engine.Frame(0);
    }

    static void Menu()
    {
        MainCamera();
        var canvas = new GameObject("Canvas");
        var ui = new GameObject("UIManager");
        // One AnimController_menuScene is shared by UIManager_menuScene and SurveyManager through
        // their animController fields.
        var anim = ui.AddComponent<AnimController_menuScene>();
        var playPanel = Child(GameObjectName.playSelectPanel, canvas);
        playPanel.AddComponent<Animator>();
        var surveyPanel = Child(GameObjectName.surveyPanel, canvas);
        surveyPanel.AddComponent<Animator>();
        // The first four buttons sit on the canvas and the rest under a panel, so Look lists those
        // only while their panel is active.
        Set(ui.AddComponent<UIManager_menuScene>(),
            ("animController", anim),
            ("playModeSelect_btn", Button("PlayModeSelect_btn", canvas)),
            ("takeSurvey_btn", Button("TakeSurvey_btn", canvas)),
            ("resetGame_btn", Button("ResetGame_btn", canvas)),
            ("quitGame_btn", Button("QuitGame_btn", canvas)),
            ("huntMode_btn", Button("HuntMode_btn", playPanel)),
            ("infiniteMode_btn", Button("InfiniteMode_btn", playPanel)),
            ("returnToMenu_btn_playSelect", Button("ReturnToMenu_btn_playSelect", playPanel)),
            ("returnToMenu_btn_takeSurvey", Button("ReturnToMenu_btn_takeSurvey", surveyPanel)));
        // dropDowns gets both dropdowns as one array, PlayFrequency first, then JoinETournament,
        // each with its options fixed here.
        Set(surveyPanel.AddComponent<SurveyManager>(),
            ("animController", anim),
            ("signUp_btn", Button("SignUp_btn", surveyPanel)),
            ("email_txtField", Child("Email_txtField", surveyPanel).AddComponent<TMP_InputField>()),
            ("username_txtField", Child("Username_txtField", surveyPanel).AddComponent<TMP_InputField>()),
            ("dropDowns", new[] { Dropdown("PlayFrequency", surveyPanel, "Daily", "Weekly", "Rarely"), Dropdown("JoinETournament", surveyPanel, "Yes", "No") }),
            ("rateApk_slider", Child("RateApk_slider", surveyPanel).AddComponent<Slider>()),
            ("playCount_txt", Text("PlayCount_txt", surveyPanel)),
            ("regESportPlayersCount_txt", Text("RegESportPlayersCount_txt", surveyPanel)),
            ("submitNotification_txt", Text("SubmitNotification_txt", surveyPanel)));
    }

    // Scene 1 (hunt, timed) and scene 2 (infinite waves, score and high score)
    static void Play(bool infinite)
    {
        MainCamera();
        new GameObject("GameManager").AddComponent<GameManager>().isInfiniteMode = infinite;
        new GameObject("InputManager").AddComponent<InputManager>();
        var pool = new GameObject("ObjectPool").AddComponent<ObjectPool>();
        foreach (var sign in signs)
        {
            // For "aries" this sets the pool's ariesPrefab field to a piece prefab named Aries.
            Set(pool, (sign + "Prefab", Piece(char.ToUpper(sign[0]) + sign.Substring(1))));
        }
        // The boss prefab gets ZodiacBossPieceController instead and a HealthBar/Bar child, whose
        // x scale Host.Look prints as the health bar.
        var boss = Piece("ZodiacBoss", false);
        Child("Bar", Child("HealthBar", boss));
        Set(pool, ("bossPieces", new[] { boss }));

        var zodiac = new GameObject(GameObjectName.zodiacManager);
        var spawnPoints = new List<Transform>();
        // Five spawn points are made, at x -2, -1, 0, 1 and 2, all at y 5.5, as children of the
        // zodiac manager object.
        for (int x = -2; x <= 2; x++)
        {
            var point = Child("SpawnPoint", zodiac).transform;
            point.position = new Vector3(x, 5.5f, 0);
            spawnPoints.Add(point);
        }
        var spawner = zodiac.AddComponent<ZodiacInstantiateManager>();
        spawner.isInfiniteMode = infinite;
        Set(spawner, ("zPieceInstantiatePositions", spawnPoints), ("zPieceStartSpeed", 2f),
            ("timeToWaitBeforeZPieceSpeedIncrement", 10f), ("speedIncrementerFactor", 1.1f), ("bossSpeed", 1f));
        Set(zodiac.AddComponent<TimerManager>(), ("defaultTime", infinite ? 60f : 30f));

        var glove = new GameObject(GameObjectName.playerHand);
        // The glove starts at x 0, y -4, below the spawn points.
        glove.transform.position = new Vector3(0, -4, 0);
        glove.AddComponent<PlayerController>();

        var canvas = new GameObject("Canvas");
        Text(GameObjectName.countDownText, canvas);
        var won = Child("GameWon_panel", canvas);
        var lost = Child("GameLost_panel", canvas);
        // Both end panels start inactive, so Engine skips them and their GotoMenu buttons until a
        // script activates one of them.
        won.SetActive(false);
        lost.SetActive(false);
        Set(new GameObject("UIManager").AddComponent<UIManager>(), ("gameWon_panel", won), ("gameLost_panel", lost),
            ("gotoMenuButton1", Button("GotoMenu_btn1", won)), ("gotoMenuButton2", Button("GotoMenu_btn2", lost)));
        if (infinite)
        {
            var manager = new GameObject(GameObjectName.InfiniteMan);
            manager.AddComponent<HighscoreManager>();
            var waves = manager.AddComponent<WaveTimerCountDown>();
            // A new UnityEvent is put in OnWaveNumberIncreased, as a loaded scene would hold one.
            waves.OnWaveNumberIncreased = new UnityEvent();
            Set(waves, ("waveCounter_txt", Text("WaveCounter_txt", canvas, "1")));
            Text(GameObjectName.currentScore_txt, canvas, "0");
            // The score panels sit under GameLost_panel, so they show only once that panel is
            // active, and only the infinite scene has them.
            Text("CurrentScore_panelTxt", lost).gameObject.AddComponent<CurrentScorePanel>();
            Text(GameObjectName.highScorePanelTxt, lost).gameObject.AddComponent<HighscorePanel>();
        }
    }

    static void MainCamera()
    {
        // The camera sits at z -10; every object these builders place has z 0.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    // A piece prefab: a 1 x 1 box collider and its controller
    static GameObject Piece(string name, bool normal = true)
    {
        // Engine.Prefab keeps the piece out of the scene's roots, so it is neither listed nor
        // updated until it is copied.
        var piece = Engine.Prefab(name);
        piece.AddComponent<BoxCollider2D>();
        if (normal)
        {
            piece.AddComponent<ZodiacPieceController>();
        }
        else
        {
            piece.AddComponent<ZodiacBossPieceController>();
        }
        return piece;
    }

    /// <summary>
    /// A child is reached through its parent's transform, so Engine sees it only while every
    /// ancestor is active.
    /// </summary>
    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static Button Button(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<Button>();
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        var label = Child(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static TMP_Dropdown Dropdown(string name, GameObject parent, params string[] options)
    {
        var dropdown = Child(name, parent).AddComponent<TMP_Dropdown>();
        // Each string becomes one OptionData, and the dropdown's value indexes this list from 0.
        dropdown.options = options.Select(o => new TMP_Dropdown.OptionData(o)).ToList();
        return dropdown;
    }

    // Sets serialized fields, as the scene file would
    static void Set(object component, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            // GetField also finds non-public fields, the way a private serialized field is filled
            // from a scene file; a misspelt name makes GetField return null and SetValue throw.
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(component, value);
        }
    }
}
