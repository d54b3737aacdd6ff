using UnityEngine;

public class controlerSunet : MonoBehaviour {

    #region Variabile
    //retine obiectele de tip Sursa Audio
    AudioSource[] _surseAudio;
    #endregion

    #region UnityMethods
    // Use this for initialization
    void Start()
    {
        //sa aibe referinata la toate obiectele de tip Sursa Audio
        _surseAudio = GetComponents<AudioSource>();
    }
    #endregion

    #region CustomMethods
    /// <summary>
    /// The indexes assume this object's AudioSources are in the order jump, power-up, enemy hit,
    /// player death. Unknown names play nothing.
    /// </summary>
    public void faSunetul(string tip)
    {
        switch (tip)
        {
            case "sare":
                //sare 1
                _surseAudio[0].Play();
                break;
            case "powerup":
                //powerup1
                _surseAudio[1].Play();
                break;
            case "moare":
                //hit1
                _surseAudio[2].Play();
                break;
            case "moareJucator":
                //hit2
                _surseAudio[3].Play();
                break;
        }

    }

    /// <summary>
    /// Sound effects copy the music volume every frame, so one slider sets both. A controlerMuzica
    /// must be in the scene.
    /// </summary>
    public void volume()
    {
        //pentru fiecare "sursa audio", setez volumu sa fie ce e setat in slederele(slider) de sunet
        foreach (AudioSource sursaAudio in _surseAudio){
            sursaAudio.volume = FindObjectOfType<controlerMuzica>().GetComponent<AudioSource>().volume;
        }
    }

    public void Update()
    {
        volume();
    }
    #endregion
}
