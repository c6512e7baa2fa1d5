using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Firebase;
using Firebase.Firestore;



public class SurveyManager : MonoBehaviour
{
    [Header("References")]
    [SerializeField]AnimController_menuScene animController;

    [Header("UI References")]
    [SerializeField] Button signUp_btn;
    [SerializeField] TMP_InputField email_txtField;
    [SerializeField] TMP_InputField username_txtField;
    [SerializeField] TMP_Dropdown[] dropDowns;
    [SerializeField] Slider rateApk_slider;

    [SerializeField] TextMeshProUGUI playCount_txt;
    [SerializeField] TextMeshProUGUI regESportPlayersCount_txt; //Num of regist player for E tOurney

    [SerializeField] TextMeshProUGUI submitNotification_txt;

    [Header("FirebaseVariables")]
    FirebaseFirestore firestore;
    string surveyCollection = "Survey"; //Name of the firestore collection the survey docs are added to
    string playCountDoc = "NumberOfPlays"; //Name of specific document for tracking number of plays across all players
    string playCount_field = "NumberOfPlays";
    string regESportPlayersCount_field = "NumberOfRegPlayersForETournament"; //same as above

    


    // Start is called before the first frame update
    void Start()
    {
        //Setting up and initializing Firestore database when app loads

        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var dependencyStatus = task.Result;
            // Failure is only logged; execution continues and Firestore calls may still fail
            // later.
            if (dependencyStatus != DependencyStatus.Available)
            {
                Debug.LogError(string.Format(
                    "Could not resolve all Firebase dependencies: {0}",
                    dependencyStatus));
            }
        });

        firestore = FirebaseFirestore.DefaultInstance;
        // Local persistence is disabled, so reads and listeners depend on a live connection.
        firestore.Settings.PersistenceEnabled = false;






        //CHECK IF USER HAS FILLED OUT SURVEY OR NOT
        if (PlayerPrefs.GetInt(UserPrefs.filledSurvey, UserPrefs.surveyNotFilled) == UserPrefs.surveyNotFilled)
        {
            //If user hasnt filled the forms; Add eventHandler to this button -- Note* Button will be disabled
            //if the user has submitted the forms

            signUp_btn.onClick.AddListener(GetSurveyData);


            //Firestore-specific : Attach EventHandler to the call back of the OnChanged 
            //event
            firestore.Collection(surveyCollection).Document(playCountDoc).Listen(OnDocChanged);
        }

        else 
        {
           signUp_btn.interactable = false;
        }
    }






    /// <summary>
    /// async void returns to the click handler immediately; exceptions thrown before the await are
    /// not caught.
    /// </summary>
    async void GetSurveyData()
    {
        Dictionary<string, object> surveyResponses = new();

        //Add email of user
        string email = email_txtField.text;
        surveyResponses.Add("Email", email);

        //Add/Get username
        string username = username_txtField.text;
        surveyResponses.Add("Username", username);

        //Add survey options
        foreach(var drpDown in dropDowns)
        {
            string key = drpDown.name;
            // Dropdown GameObject names become document keys; two dropdowns with the same name
            // make Add throw ArgumentException.
            string value = drpDown.options[drpDown.value].text;

            surveyResponses.Add(key, value);
        }

        //Add APK rating
        string rating = (rateApk_slider.value * 100).ToString("F0");
        surveyResponses.Add("Rating", rating);




        // Document() with no id creates a new auto-id document each call, so repeated submits
        // store duplicates.
        Task uploadTask = firestore.Collection(surveyCollection).Document().SetAsync(surveyResponses);

        string submitText = " "; //default text on the UI Text
        try
        {
           await uploadTask;
           Debug.Log("Submitted successsfulli");
           PlayerPrefs.SetInt(UserPrefs.filledSurvey, UserPrefs.surveyFilled);
            //There is no need to disable the signup button, cause the SurveyFillForms GameObject is going to be disabled anyway
            
            submitText = "Submission successful... Welcome onboard";
        }
        catch (System.Exception e)
        {
            // A failed write leaves the survey marked unfilled so the player can submit again.
            PlayerPrefs.SetInt(UserPrefs.filledSurvey, UserPrefs.surveyNotFilled);
            submitText = "Submission error... Error: " + e.Message;
        }

        //Display the smissionText to player
        submitNotification_txt.text = submitText;
        animController.ShowSubmitNotification();
    }


    void OnDocChanged(DocumentSnapshot snapshot)
    {
        if(snapshot.Exists)
        {
            //Get field values from snapshot and store them on the local variable 
            string playCount = snapshot.GetValue<string>(playCount_field);
            string playerETourneyRegistered = snapshot.GetValue<string>(regESportPlayersCount_field);

            //update counter UI with the recently obtained datat
            playCount_txt.text = playCount;

            regESportPlayersCount_txt.text = playerETourneyRegistered;
        }
    }
}
