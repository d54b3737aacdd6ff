/*
 * Keeps one music player alive across scene loads and sets its volume from the music slider
 * whenever that slider exists in the current scene.
 */
using UnityEngine;

public class controlerMuzica : MonoBehaviour {

    #region Variabile
    //datele obiectului(reprezinta 
    //un singleton
    static controlerMuzica instance;

    #endregion

    #region UnityMethods
    void Start()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if(instance != this)
        {
            // A copy created by a later-loaded scene removes itself, so only the first instance
            // keeps playing.
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (GameObject.Find("VolumMuzica") != null)
        {
            //sliderul pentru volumul muzicii
            GetComponent<AudioSource>().volume = GameObject.Find("VolumMuzica").GetComponent<UnityEngine.UI.Slider>().value;
        }
    }

    #endregion
}
