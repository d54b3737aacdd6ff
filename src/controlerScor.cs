/*
 * Holds the score, lives and best score, shows them in the current language each frame, and keeps
 * the best score in PlayerPrefs next to an MD5 hash of it. At start the stored hash is checked
 * against a fresh hash of the stored score; a missing or mismatching hash resets the best score to
 * 0. Lives and best score are static, so they carry over the scene reloads after each death while
 * the score starts again at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using System;

public class controlerScor : MonoBehaviour {
    #region  Variables

    //datele obiectului
    int _scor;
    private static int _vieti = 10;
    private static int _celMaiBunScor;
    
    //tine minte caracteristicile
    string tScor;
    string tCelMaiMareScor;
    string tVieti;
    #endregion

    #region UnityMethods
    // Use this for initialization
    void Start()
    {
        _celMaiBunScor = iaCelMaiBunScorDinDB();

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
            case "Chinese":
                Limba.SwitchLanguage(LanguageCode.ZH);
                break;
            default:
                Limba.SwitchLanguage(LanguageCode.EN);
                break;
        }
    }
    void Update()
    {
        //schimba text scorului
        GameObject.Find("Scor").GetComponent<Text>().text = Limba.Get("Score") + _scor;
        GameObject.Find("CelMaiMareScor").GetComponent<Text>().text = Limba.Get("HighScore") + _celMaiBunScor;
        GameObject.Find("Vieti").GetComponent<Text>().text = Limba.Get("Lives") + _vieti;
    }


    #endregion

    #region Scor
    public int Puncte
    {
        get
        {
            return _scor;
        }
        set
        {
            _scor = value;
        }
    }
    public int Vieti
    {
        get
        {
            return _vieti;
        }
        set
        {
            _vieti = value;
        }
    }
    #endregion

    #region Database

    static string Md5Sum(string s)
    {
        // The name of the first child of the object named xxmd5 is appended to the value before
        // hashing; each byte of the MD5 digest then becomes two lowercase hex digits, giving 32
        // characters.
        s += GameObject.Find("xxmd5").transform.GetChild(0).name;
        MD5 md5 = MD5.Create();
        byte[] input = md5.ComputeHash(Encoding.Default.GetBytes(s));
        var sb = new StringBuilder();
        for (int i = 0; i < input.Length; i++)
        {
            sb.Append(input[i].ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// The hash and the value are written together. verificaScorul accepts the value only when both
    /// agree.
    /// </summary>
    public void salveazaValoare(int val)
    {
        string hashU = Md5Sum(val.ToString());
        PlayerPrefs.SetString("scor_hash", hashU);
        PlayerPrefs.SetInt("scor", val);
    }

    private int verificaScorul(string val)
    {


        int scor = 0;
        // An empty hash means nothing was saved yet, so 0 is stored with its hash and returned.
        if (val == string.Empty)
        {
            salveazaValoare(scor);
        }
        else
        {

            // The stored score is used only when its recomputed hash equals the saved one; for
            // example a score of 120 edited by hand without updating its hash fails here and the
            // best score is reset to 0.
            if (val.Equals(Md5Sum(PlayerPrefs.GetInt("scor").ToString())))
            {
                scor = PlayerPrefs.GetInt("scor");

            }
            else
            {
                salveazaValoare(0);
            }
        }
        return scor;

    }

    private int iaCelMaiBunScorDinDB()
    {

        return verificaScorul(PlayerPrefs.GetString("scor_hash"));

    }

    public void trimiteLaCelMaiMareScor()
    {
        // Only a higher score overwrites the saved best, both in PlayerPrefs and in memory.
        if (_scor > _celMaiBunScor)
        {
            salveazaValoare(_scor);
            _celMaiBunScor = _scor;
        }

    }

    public void salveazaLB()
    {
        // The outcome of the report is ignored in the callback.
        Social.ReportScore(_celMaiBunScor, "YOUR_LEADERBOARD_ID", (bool success) =>
        {
            //if its successful then well do nothing XD
        });
    }

    #endregion

}
