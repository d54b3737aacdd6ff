using UnityEngine;
using GoogleMobileAds.Api;


/// <summary>
/// Builds the track from pooled tiles and scrolls it left. It recycles tiles that leave the screen
/// and raises the speed. It also handles death, lives and ads.
/// </summary>
public class creatorNivel : MonoBehaviour {
    #region Variables
    //datele obiectului 
    public float vitezaJocului = 6;
    /// <summary>
    /// A tile is one unit wide, and one height step is one unit. Each new tile goes 1 unit right of
    /// the last, at inaltimeNivel units above the start height.
    /// </summary>
    private const float latimeFaianta = 1f;

    /// <summary>
    /// Kind of the last tile placed. pozitionareFaiante uses it to choose what comes next.
    /// </summary>
    string ultimaFaianta = "dreapta";
    /// <summary>
    /// Last tile placed. New tiles, enemies and the power-up are positioned from it.
    /// </summary>
    public GameObject pozFaianta;
    float pozStartJocY;

    int inaltimeNivel;
    GameObject faiantaTemp;
    GameObject faiante;
    GameObject layerJoc;
    GameObject layerFundal;

    //cand obiectele sa se traga spre pozitia initiala
    float inAfaraJoculuiPeX;

    //setez cate goluri apar
    int numarulDeGoluri;
    //cate portiuni o sa fie la fel
    int numarulDeCentre;

    float timpStart;
    bool inamicAdaugat = false;
    float inAfaraJoculuiPeY;
    GameObject _jucator;
    bool jucatorulMort = false;
    
    //banner de reclame
    private BannerView banerReclama;
    private InterstitialAd interstitial;
    #endregion

    #region UnityMethods  
    /// <summary>
    /// Capped at 60 fps. The power-up moves a fixed step per frame, so its speed follows this cap.
    /// </summary>
    private void Awake()
    {
        //sa nu fie prea rapid jocul
        Application.targetFrameRate = 60;
    }
    // Use this for initialization
    void Start()
    {
        //obiectul gol in care sunt toate obiectle de pe scena  
        layerJoc = GameObject.Find("layerJoc");
        layerFundal = GameObject.Find("layerFundal");
        //primul nivel
        faiante = GameObject.Find("Faiante");

        CereBaner();
        CereReclama();

        //dezactivez animatia curenta(padea jucatorul)
        GameObject.Find("Sange").GetComponent<SpriteRenderer>().enabled = false;

        //pentru fiecare nivel, dintr-o lista de instantieri
        for (int i = 0; i < 30; i++)
        {
            // Pools of 30 of each ground piece and gap, and 10 enemies below, are made once. Each
            // kind sits under its own holder in Faiante, and GetChild(0) takes the next free one.
            GameObject faianta = Instantiate(Resources.Load("pamant_stanga", typeof(GameObject))) as GameObject;
            faianta.transform.parent = faiante.transform.FindChild("pStanga").transform;
            faianta.transform.position = Vector2.zero;

            GameObject faianta2 = Instantiate(Resources.Load("pamant_centru", typeof(GameObject))) as GameObject;
            faianta2.transform.parent = faiante.transform.FindChild("pCentru").transform;
            faianta2.transform.position = Vector2.zero;

            GameObject faianta3 = Instantiate(Resources.Load("pamant_dreapta", typeof(GameObject))) as GameObject;
            faianta3.transform.parent = faiante.transform.FindChild("pDreapta").transform;
            faianta3.transform.position = Vector2.zero;

            GameObject faianta4 = Instantiate(Resources.Load("gol", typeof(GameObject))) as GameObject;
            faianta4.transform.parent = faiante.transform.FindChild("pGol").transform;
            faianta4.transform.position = Vector2.zero;
        }
        for (int j = 0; j < 10; j++)
        {
            GameObject inamic = Instantiate(Resources.Load("inamic", typeof(GameObject))) as GameObject;
            inamic.transform.parent = faiante.transform.FindChild("criminali").transform;
            inamic.transform.position = Vector2.zero;
        }

        //sa pot fi dezactivate cand nu sunt in joc
        faiante.transform.position = new Vector2(-60, -20);

        // StartPamant is the first anchor. Its y is the base height for every tile.
        pozFaianta = GameObject.Find("StartPamant");
        //inaltimea minima de apasat se termina jocul
        pozStartJocY = pozFaianta.transform.position.y;

        //sa fi putin in afara jocului sa stii daca ai cazut
        inAfaraJoculuiPeX = pozFaianta.transform.position.x - 5;
        // Dropping 3 units below the start height counts as a fall. Objects more than 5 units left
        // of the start x are recycled.
        inAfaraJoculuiPeY = pozStartJocY - 3;

        _jucator = GameObject.Find("Jucator");

        //pun niste portiuni de nivele pentru inceput
        umpleScena();

        timpStart = Time.time;
    }

    void FixedUpdate()
    {
        if (Mathf.Floor((Time.time - timpStart) / 5) != Mathf.Floor((Time.time - Time.deltaTime - timpStart) / 5))
        {
            vitezaJocului += 0.5f;
        }

        //layerJoc face totu camera(imaginea)
        layerJoc.transform.position = new Vector2(layerJoc.transform.position.x - vitezaJocului * Time.deltaTime, 0);
        // The background moves at a quarter of the track speed. At speed 6 the track moves 6
        // units/s and the background 1.5.
        layerFundal.transform.position = new Vector2(layerFundal.transform.position.x - (vitezaJocului / 4) * Time.deltaTime, 0);

        //pentru fiecare obiect din ecran
        foreach (Transform nivel in layerJoc.transform)
        {
            //verific pozitia osiului X
            if (nivel.position.x < inAfaraJoculuiPeX)
            {
                //redistribuirea obiectelor
                switch (nivel.gameObject.name)
                {
                    //daca e portiunea cu Gol,pune-o din nou 
                    //in pool
                    case "pamant_stanga(Clone)":
                        // A recycled tile goes back under the holder of its own pool, matched by
                        // clone name, so it can be picked again.
                        nivel.gameObject.transform.position = faiante.transform.FindChild("pStanga").transform.position;
                        nivel.gameObject.transform.parent = faiante.transform.FindChild("pStanga").transform;
                        break;
                    case "pamant_centru(Clone)":
                        nivel.gameObject.transform.position = faiante.transform.FindChild("pCentru").transform.position;
                        nivel.gameObject.transform.parent = faiante.transform.FindChild("pCentru").transform;
                        break;
                    case "pamant_dreapta(Clone)":
                        nivel.gameObject.transform.position = faiante.transform.FindChild("pDreapta").transform.position;
                        nivel.gameObject.transform.parent = faiante.transform.FindChild("pDreapta").transform;
                        break;
                    case "gol(Clone)":
                        nivel.gameObject.transform.position = faiante.transform.FindChild("pGol").transform.position;
                        nivel.gameObject.transform.parent = faiante.transform.FindChild("pGol").transform;
                        break;
                    case "inamic(Clone)":
                        nivel.gameObject.transform.position = faiante.transform.FindChild("criminali").transform.position;
                        nivel.gameObject.transform.parent = faiante.transform.FindChild("criminali").transform;
                        break;
                    case "PowerUp":
                        // The power-up is not pooled. Marking it out of play makes it reposition
                        // itself after a delay.
                        GameObject.Find("PowerUp").GetComponent<controlerPowerUp>().inJoc = false;
                        break;
                    //altfel omoara-o
                    default:
                        // Any other child that scrolls off is destroyed.
                        Destroy(nivel.gameObject);
                        break;
                }
            }
        }

        //adauga iar un nivel in scena.
        if (layerJoc.transform.childCount < 25)
        {
            // Keeps about 25 children in layerJoc. At most one tile is added per physics step.
            pozitionareFaiante();
        }

        //daca jucatorul a cazut
        if (_jucator.transform.position.y < inAfaraJoculuiPeY)
        {
            // This check keeps firing every step during the fall. omoaraJucatorul handles only the
            // first call.
            omoaraJucatorul();
        }
    }
    #endregion

    #region CustomMethods
    /// <summary>
    /// Saves the best score, plays the death sound and takes a life. At zero lives it shows the ad
    /// if loaded, posts the best score, resets lives to 10 and loads the menu. Otherwise it reloads
    /// the game scene after 1 second.
    /// </summary>
    private void omoaraJucatorul()
    {
        //is deja mort nu mai face nimic
        if (jucatorulMort)
        {
            return;
        }
        // Set before anything else so later calls in the same scene return at once. A reload
        // resets it.
        jucatorulMort = true;
        //salvez scorul in DataBase daca este mai Mare
        GetComponent<controlerScor>().trimiteLaCelMaiMareScor();

        //play moarte jucator
        GetComponent<controlerSunet>().faSunetul("moareJucator");
        GetComponent<controlerScor>().Vieti--;

        if (GetComponent<controlerScor>().Vieti <= 0)
        {
            arataReclama();

            //se afiseaza in LeaderBoard
            GetComponent<controlerScor>().salveazaLB();

            // Vieti is static, so it must be refilled here or the next game would start with 0
            // lives.
            GetComponent<controlerScor>().Vieti = 10;
            Application.LoadLevel(0);
            return;
        }

        Invoke("reincarcaScena", 1);

    }

    private void reincarcaScena()
    {
        Application.LoadLevel(1);
    }

    /// <summary>
    /// Starts with 15 flat middle tiles and a right edge, so gaps begin right after. From a start
    /// x, tiles run from x+1 to x+16.
    /// </summary>
    private void umpleScena()
    {
        for (int i = 0; i < 15; i++)
        {
            alegeFaianta("centru");
        }
        alegeFaianta("dreapta");
    }


    //aleg ultimul nivel si il pun pe scena
    private void alegeFaianta(string tip)
    {
        //afla in care stack de nivele sa se uite
        switch (tip)
        {
            // Takes the first free tile of the matching pool. The pool must still hold one, or
            // GetChild(0) throws.
            case "stanga":
                faiantaTemp = (faiante.transform.FindChild("pStanga")
                                        .transform.GetChild(0)).gameObject;
                break;
            case "centru":
                faiantaTemp = (faiante.transform.FindChild("pCentru")
                                        .transform.GetChild(0)).gameObject;
                break;
            case "dreapta":
                {
                    faiantaTemp = (faiante.transform.FindChild("pDreapta")
                                            .transform.GetChild(0)).gameObject;
                    break;
                }
            case "gol":
                faiantaTemp = (faiante.transform.FindChild("pGol")
                                        .transform.GetChild(0)).gameObject;
                break;
        }

        //pune nivelul in layerJoc
        faiantaTemp.transform.parent = layerJoc.transform;
        //si schimba  
        faiantaTemp.transform.position = new Vector2(
                                pozFaianta.transform.position.x + latimeFaianta
                                , pozStartJocY + (inaltimeNivel * latimeFaianta));
        //actualizez pozitiile proprietati
        pozFaianta = faiantaTemp;
        // The stored tile and kind drive the position and choice of the next call.
        ultimaFaianta = tip;
    }



    /// <summary>
    /// Places queued gaps first, then queued middle tiles, each of which may bring the one enemy.
    /// When both counts are spent, the last kind decides. After a gap comes a left edge at a new
    /// height and 1 to 7 middle tiles. After a middle tile comes a right edge. After a right edge,
    /// 1 or 2 gaps are queued and a point is scored.
    /// </summary>
    private void pozitionareFaiante()
    {
        if (numarulDeGoluri > 0)
        {
            alegeFaianta("gol");
            numarulDeGoluri--;
        }
        else if (numarulDeCentre > 0)
        {
            randomizeInamic();

            alegeFaianta("centru");
            numarulDeCentre--;
        }
        else
        {
            // Allows one enemy in each new run of middle tiles.
            inamicAdaugat = false;

            if (ultimaFaianta == "gol")
            {
                schimbaInaltimea();

                alegeFaianta("stanga");
                numarulDeCentre = Random.Range(1, 8);
            }
            else if (ultimaFaianta == "dreapta")
            {
                // One point for each new set of gaps, queued after every right edge.
                GetComponent<controlerScor>().Puncte++;
                numarulDeGoluri = Random.Range(1, 3);
            }
            else if (ultimaFaianta == "centru")
            {
                alegeFaianta("dreapta");
            }

        }

    }

    void schimbaInaltimea()
    {
        // Height moves one step toward a random target from 0 to 3. It starts at 0, stays within 0
        // to 3 and changes by at most 1 per platform. At 2 with a draw of 0, it becomes 1.
        int val = Random.Range(0, 4);
        if (val < inaltimeNivel)
        {
            inaltimeNivel -= 1;
        }
        else if (val > inaltimeNivel)
        {
            inaltimeNivel += 1;
        }

    }

    void randomizeInamic()
    {
        if (inamicAdaugat)  //daca a fost deja adaugat
        {
            return;
        }

        // Random.Range(0, 4) gives 0 to 3, so each middle tile has a 1 in 4 chance until one enemy
        // is placed.
        if (Random.Range(0, 4) == 1) //media este de 1/4 random.
        {
            GameObject inamic = faiante.transform.FindChild("criminali")
                                            .transform.GetChild(0).gameObject;
            inamic.transform.parent = layerJoc.transform;
            // The enemy takes the x the next tile will get, 2.75 units above the ground height.
            inamic.transform.position = new Vector2(pozFaianta.transform.position.x + latimeFaianta
                , pozStartJocY + (inaltimeNivel * latimeFaianta + 2.75f));

            inamicAdaugat = true;
        }
    }

    private void CereBaner()
    {
        //este iD-UL pentru reclama
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";

        //creaza un obiect de tip BannerView pentru a arata informatii despre o reclama
        //in format normal la dimensiuune de sus
        banerReclama = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        //incarca reclama
        banerReclama.LoadAd(createAdRequest());
    }

    //cere reclama dupa ce e termiata
    private void CereReclama()
    {
        //este iD-UL pentru reclama
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        //creaza un obiect de tip InterstitialAd pentru a arata o reclama pe tot ecranul
        interstitial = new InterstitialAd(adUnitId);

        //incarca reclama
        interstitial.LoadAd(createAdRequest());
    }

    //arata reclama
    private void arataReclama()
    {
        // If the ad has not loaded when lives run out, none is shown. It is requested once per
        // scene load in Start.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    //creaza un noi reclama pentru primirea de reclame automate
    private AdRequest createAdRequest() {
        // Default request with no extra options.
        return new AdRequest.Builder().Build();
}

    #endregion

}
