/*
 * Shared constants that the scripts look up by name instead of repeating literals: scene build
 * indices, scene object names, preference keys, animation names and survey flag values.
 */
using UnityEngine;


/// <summary>
/// Build indices passed to SceneManager.LoadScene, so each one must match that scene's position in
/// the build settings.
/// </summary>
public class SceneTags
{
    public const int menuScene = 0;
    public const int hyperModeScene = 1;
    public const int infiniteModeScene = 2;
}

/// <summary>
/// Exact names used with GameObject.Find; if a scene object is renamed without updating these, the
/// lookup returns null and the following GetComponent call fails.
/// </summary>
public class GameObjectName
{
    public const string playerHand = "GloveBox";
    public const string countDownText = "CountDownTimer_text";
    public const string gameStatusText = "GameStatus_text";
    public const string zodiacManager = "ZodiacManager";
    public const string InfiniteMan = "InfiniteModeManager";
    public const string currentScore_txt = "CurrentScore_txt";
    public const string highScorePanelTxt = "HighScore_panelTxt";
    public const string playSelectPanel = "PlayGame_panel";
    public const string surveyPanel = "TakeSurvey_panel";
}

public class PlayerPrefsName
{
    public const string highScore = "PlayerHighestScore";
}

public class AnimTags
{
    public const string openPanel = "OpenPanel";
    public const string closePanel = "ClosePanel";
    public const string showNotification = "AppearBriefly";
}

public class UserPrefs
{
    public const string filledSurvey = "HasPlayerFilledSurvey";
    public const int surveyNotFilled = 0;
    public const int surveyFilled = 1;
}
