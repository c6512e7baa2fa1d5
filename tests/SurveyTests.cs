/*
 * Checks the survey form: a filled submission writes one document under Survey/ to the default
 * Firestore instance, sets the filled flag in PlayerPrefs and shows a success notice; a failed
 * write shows the error and leaves the flag unset; a filled survey disables sign-up when the menu
 * loads again; and the counters follow each server write. FillAndSubmit boots and answers every
 * field before clicking sign-up.
 */
using Firebase.Firestore;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SurveyTests
{
    static void FillAndSubmit()
    {
        Scenes.Boot();
        Host.Run("type Email_txtField ada@example.org");
        Host.Run("type Username_txtField ada");
        // These picks and the slider value come back in the document as "Weekly", "Yes" and "80",
        // as asserted below.
        Host.Run("pick PlayFrequency 1");
        Host.Run("pick JoinETournament 0");
        Host.Run("slide RateApk_slider 0.8");
        Host.Run("click SignUp_btn");
    }

    [Fact]
    public void SubmitStoresTheAnswersAndShowsTheNotification()
    {
        FillAndSubmit();
        var document = Assert.Single(FirebaseFirestore.DefaultInstance.documents);
        Assert.StartsWith("Survey/", document.Key);
        Assert.Equal("ada@example.org", document.Value["Email"]);
        Assert.Equal("ada", document.Value["Username"]);
        Assert.Equal("Weekly", document.Value["PlayFrequency"]);
        Assert.Equal("Yes", document.Value["JoinETournament"]);
        Assert.Equal("80", document.Value["Rating"]);
        // The default of -1 makes a missing flag fail the test.
        Assert.Equal(UserPrefs.surveyFilled, PlayerPrefs.GetInt(UserPrefs.filledSurvey, -1));
        Assert.Equal("Submission successful... Welcome onboard", Player.Text("SubmitNotification_txt"));
        Assert.Contains("AppearBriefly", GameObject.Find("TakeSurvey_panel").GetComponent<Animator>().triggers);
    }

    [Fact]
    public void FailedWriteShowsTheErrorAndLeavesTheSurveyUnfilled()
    {
        Scenes.Boot();
        // Set before the click so the write fails; the fields are left empty.
        FirebaseFirestore.DefaultInstance.unreachable = true;
        Host.Run("click SignUp_btn");
        Assert.Empty(FirebaseFirestore.DefaultInstance.documents);
        Assert.Equal("Submission error... Error: Firestore server unreachable", Player.Text("SubmitNotification_txt"));
        Assert.Equal(UserPrefs.surveyNotFilled, PlayerPrefs.GetInt(UserPrefs.filledSurvey, -1));
    }

    [Fact]
    public void FilledSurveyDisablesSignUpWhenTheMenuOpens()
    {
        FillAndSubmit();
        // Reloading the menu, with a 0.1 s wait for the load, must show the stored flag as a
        // sign-up button that is not interactable.
        SceneManager.LoadScene(SceneTags.menuScene);
        Host.Run("wait 0.1");
        Assert.Contains("button SignUp_btn (not interactable)", Host.Look());
    }

    [Fact]
    public void CountersFollowEachServerWrite()
    {
        Scenes.Boot();
        Host.Run("server Survey/NumberOfPlays NumberOfPlays=120 NumberOfRegPlayersForETournament=14");
        Assert.Equal("120", Player.Text("PlayCount_txt"));
        Assert.Equal("14", Player.Text("RegESportPlayersCount_txt"));
        // The second write checks that the texts update rather than keep their first values.
        Host.Run("server Survey/NumberOfPlays NumberOfPlays=121 NumberOfRegPlayersForETournament=15");
        Assert.Equal("121", Player.Text("PlayCount_txt"));
        Assert.Equal("15", Player.Text("RegESportPlayersCount_txt"));
    }
}
