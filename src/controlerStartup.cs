/*
 * Sets up the main menu: it activates the Google Play Games platform, signs the user in, enables
 * the leaderboard button only when sign-in succeeds, picks the interface language from the system
 * language and relabels the menu texts every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System.Security.Cryptography;
public class controlerStartup : MonoBehaviour {


    string tOptiuni;
    string tCredite;
    string tInstructiuni;
    string tJoaca;
    	
    private void Start()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();

        // The callback runs when sign-in finishes, so until then the leaderboard button keeps
        // whatever state the scene gave it.
        Social.localUser.Authenticate((bool succes) =>
        {
            GameObject.Find("btnLeader").GetComponent<Button>().interactable = succes;
        });

        string systemLanguage = Application.systemLanguage.ToString();

        // System languages without a case here fall back to English.
        switch (systemLanguage)
        {
            case "English":
                Limba.SwitchLanguage(LanguageCode.EN);
                break;
            case "French":
                Limba.SwitchLanguage(LanguageCode.FR);
                break;
            case "Romanian":
                Limba.SwitchLanguage(LanguageCode.RO);
                break;
            case "German":
                Limba.SwitchLanguage(LanguageCode.DE);
                break;
            case "Italian":
                Limba.SwitchLanguage(LanguageCode.IT);
                break;
            case "Russian":
                Limba.SwitchLanguage(LanguageCode.RU);
                break;
            case "Spanish":
                Limba.SwitchLanguage(LanguageCode.ES);
                break;
            case "Arabic":
                Limba.SwitchLanguage(LanguageCode.AR);
                break;
            default:
                Limba.SwitchLanguage(LanguageCode.EN);
                break;
        }
    }


    void Update()
    {
        // The labels are rewritten every frame, so a language switch shows up without any further
        // call; both back buttons get the same text.
        GameObject.Find("Joaca").GetComponent<Text>().text = Limba.Get("Play");
        GameObject.Find("Sunet").GetComponent<Text>().text = Limba.Get("SoundOptions");
        GameObject.Find("Credite").GetComponent<Text>().text = Limba.Get("Credits");
        GameObject.Find("Sfarsit").GetComponent<Text>().text = Limba.Get("Exit");
        GameObject.Find("Instructiuni").GetComponent<Text>().text = Limba.Get("Instructions");
        GameObject.Find("Inapoi1").GetComponent<Text>().text = Limba.Get("Back");
        GameObject.Find("Inapoi2").GetComponent<Text>().text = Limba.Get("Back");

    }

}
