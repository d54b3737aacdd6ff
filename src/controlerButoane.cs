using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Main menu buttons. Panels are switched by swapping their world positions, not by enabling or
/// disabling them.
/// </summary>
public class controlerButoane : MonoBehaviour {

    #region Variabile
    //bara(panel) cu butoane
    private GameObject posPanelButoane;

    //bara(panel) cu Sunet
    private GameObject posPanelSunet;

    //bara(panel) cu Credite
    private GameObject posPanelCredite;

    //bara(panel) cu buton pentru LeaderBoard
    private GameObject btnLider;


    #endregion

    #region UnityMethods
    // Use this for initialization
    public void Start()
    {
        // Looked up by name once. Every swap below assumes these three panels exist in the scene.
        posPanelButoane = GameObject.Find("PanouButoane");
        posPanelSunet = GameObject.Find("PanouSunet");
        posPanelCredite = GameObject.Find("PanouCredite");
    }
  #endregion

  #region Button Pressed
    public void ApasatJoc()
    {
        // Scene index 1 is the game scene, the same index creatorNivel reloads after a lost life.
        Application.LoadLevel(1);
    }


    /// <summary>
    /// Swaps the buttons panel with the sound panel. ApasatSunetInapoi swaps them back, so the two
    /// calls must alternate to restore the layout.
    /// </summary>
    public void ApasatSunet()
    {
        //aflu vecinul panoului Sunt creat cu o variabila temporara
        Vector3 temp = posPanelButoane.transform.position;

        //schimb locul celor doua panouri
        posPanelButoane.transform.position = posPanelSunet.transform.position;
        posPanelSunet.transform.position = temp;
    }

    public void ApasatSunetInapoi()
    {
        //aflu vecinul panoului Sunet cu reintializarea variabilei
        Vector3 temp = posPanelSunet.transform.position;

        //schimb locul celor doua panouri
        posPanelSunet.transform.position = posPanelButoane.transform.position;
        posPanelButoane.transform.position = temp;
    }
    /// <summary>
    /// Same swap with the credits panel, undone by ApasatCrediteInapoi.
    /// </summary>
    public void ApasatCredite()
    {
        //aflu vecinul panoului Credite cu o variabila temporara
        Vector3 temp = posPanelButoane.transform.position;

        //schimb locul celor doua panouri
        posPanelButoane.transform.position = posPanelCredite.transform.position;
        posPanelCredite.transform.position = temp;
    }

    public void ApasatCrediteInapoi()
    {
        //aflu vecinul panoului Credite cu reintializarea variabilei
        Vector3 temp = posPanelCredite.transform.position;

        //schimb locul celor doua panouri
        posPanelCredite.transform.position = posPanelButoane.transform.position;
        posPanelButoane.transform.position = temp;
    }

    public void ApasatLeader()
    {
        //afisez rankingul jucatorilor
        Social.ShowLeaderboardUI();
    }

    public void ApasatSfarsit()
    {
        Application.Quit();
    }
  #endregion

}
