/*
 * Runs the game in a console. Gazda registers the prefabs and the two scene builders, loads scene
 * 0 and runs one frame. The loop then reads one command a line, hands it to Executa and prints the
 * visible state with Afiseaza after each one. Every command that advances time goes through
 * Motor.Cadru, and a menu press also lets Motor build a requested scene at once. An exception from
 * a command is printed and the loop goes on; it ends at end of input or once Application.Quit has
 * set Motor.oprit.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Porneste jocul: meniul (scena 0), apoi cate o comanda pe linie pana se termina intrarea sau Exit.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Gazda.Porneste();
Gazda.Afiseaza();
for (string linie; !Motor.oprit && (linie = Console.ReadLine()) != null;)
{
    // A bad number, a missing argument or an unknown button name throws here. GetBaseException
    // unwraps the TargetInvocationException that reflection wraps around a failing button method,
    // so the message shown is the button's own.
    try { Gazda.Executa(linie); }
    catch (Exception e) { Console.WriteLine("Eroare: " + e.GetBaseException().Message); }
    Gazda.Afiseaza();
}

/// <summary>
/// Does the engine's part that Unity's built scenes and the device would do: the prefabs, the two scenes'
/// objects and the player's input as typed commands.
/// </summary>
public static class Gazda
{
    public static void Porneste()
    {
        // Each prefab is built as a scene object and then taken out of Motor.obiecte by
        // Resources.Adauga. It therefore gets no Start or Update and is reachable only through
        // Resources.Load under this name.
        foreach (var nume in new[] { "pamant_stanga", "pamant_centru", "pamant_dreapta" }) Resources.Adauga(Cutie(nume, false));
        Resources.Adauga(new GameObject("gol"));
        var inamic = Cutie("inamic", true);
        // AddComponent already calls the enemy script's Awake on the prefab itself; each clone
        // made from it calls Awake again on its own copy.
        inamic.AddComponent<controlerInamic>();
        Resources.Adauga(inamic);
        // Scenes are registered before LoadLevel, which only records the request. IncarcaNivelul
        // then destroys whatever is not kept and builds scene 0, and the first Cadru runs every
        // Start before anything is printed. Calling Porneste again, as the tests do, overwrites
        // the prefabs and the scene entries by key.
        Motor.scene[0] = Meniu;
        Motor.scene[1] = Joc;
        Application.LoadLevel(0);
        Motor.IncarcaNivelul();
        Motor.Cadru();
    }

    /// <summary>
    /// A box with Collider2D's default 1 by 1 size. In Motor's physics, a trigger box only raises
    /// OnTriggerEnter2D, while a solid one can be landed on.
    /// </summary>
    static GameObject Cutie(string nume, bool trigger)
    {
        var g = new GameObject(nume);
        g.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return g;
    }

    static void Texte(params string[] nume)
    {
        foreach (var n in nume) new GameObject(n).AddComponent<Text>();
    }

    /// <summary>
    /// Builds scene 0. The three panels sit at x 0, 20 and -20, btnLeader starts non-interactable,
    /// and Muzica carries the only AudioSource in the menu.
    /// </summary>
    static void Meniu()
    {
        new GameObject("PanouButoane").transform.position = new Vector2(0, 0);
        new GameObject("PanouSunet").transform.position = new Vector2(20, 0);
        new GameObject("PanouCredite").transform.position = new Vector2(-20, 0);
        Texte("Joaca", "Sunet", "Credite", "Sfarsit", "Instructiuni", "Inapoi1", "Inapoi2");
        new GameObject("btnLeader").AddComponent<Button>().interactable = false;
        new GameObject("VolumMuzica").AddComponent<Slider>();
        var muzica = new GameObject("Muzica");
        muzica.AddComponent<AudioSource>().clip = "muzica";
        muzica.AddComponent<controlerMuzica>();
        var meniu = new GameObject("Meniu");
        meniu.AddComponent<controlerStartup>();
        meniu.AddComponent<controlerButoane>();
    }

    static void Joc()
    {
        var camera = new GameObject("Camera Principala");
        camera.AddComponent<creatorNivel>();
        camera.AddComponent<controlerScor>();
        camera.AddComponent<controlerSunet>();
        // Order matters: AudioSource.Play reports a source by its index among the camera's
        // AudioSources, so saritura, powerup, lovitura and moarte are sources 1 to 4.
        foreach (var sunet in new[] { "saritura", "powerup", "lovitura", "moarte" }) camera.AddComponent<AudioSource>().clip = sunet;
        camera.AddComponent<controlerInput>();
        var layerJoc = new GameObject("layerJoc");
        Cutie("StartPamant", false).transform.parent = layerJoc.transform;
        var powerUp = Cutie("PowerUp", true);
        powerUp.transform.position = new Vector2(12, 5.5f);
        powerUp.transform.parent = layerJoc.transform;
        // Range excludes its upper bound, so the sprite is rasplata_0, rasplata_1 or rasplata_2.
        powerUp.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "rasplata_" + UnityEngine.Random.Range(0, 3) };
        powerUp.AddComponent<controlerPowerUp>();
        new GameObject("layerFundal");
        var faiante = new GameObject("Faiante");
        foreach (var nume in new[] { "pStanga", "pCentru", "pDreapta", "pGol", "criminali" }) new GameObject(nume).transform.parent = faiante.transform;
        // Worked numbers: StartPamant is centred at 0 with height 1, so its top is at 0.5. The
        // player, 1 high and centred at y 1, has its bottom exactly there and starts standing on
        // it.
        var jucator = Cutie("Jucator", false);
        jucator.tag = "Player";
        jucator.transform.position = new Vector2(0, 1);
        jucator.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 1);
        var corp = jucator.AddComponent<Rigidbody2D>();
        corp.mass = 5;
        corp.gravityScale = 2;
        jucator.AddComponent<Animator>();
        jucator.AddComponent<controlerJucator>();
        new GameObject("Sange").AddComponent<SpriteRenderer>();
        new GameObject("cheie_scor").transform.parent = new GameObject("xxmd5").transform;
        Texte("Scor", "CelMaiMareScor", "Vieti");
    }

    /// <summary>frames N, tap, release and press (one frame each), press NUME (a menu button), volume V.</summary>
    public static void Executa(string linie)
    {
        // Splits into at most two parts, so everything after the first word stays one argument. An
        // empty line gives no parts, so FirstOrDefault returns null and the help text is printed;
        // a command without its argument throws on p[1].
        var p = linie.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        switch (p.FirstOrDefault())
        {
            case "frames":
                // Stops early once a frame has called Application.Quit.
                for (int i = int.Parse(p[1]); i > 0 && !Motor.oprit; i--) Motor.Cadru();
                break;
            case "tap":
            case "release":
                // The touch lives for one frame only, because Cadru clears Input.atingeri at its
                // end.
                Input.atingeri.Add(new Touch { phase = p[0] == "tap" ? TouchPhase.Began : TouchPhase.Ended });
                Motor.Cadru();
                break;
            case "press":
                var butoane = UnityEngine.Object.FindObjectOfType<controlerButoane>();
                if (butoane == null) Console.WriteLine("Butoanele sunt doar in meniu");
                else if (p[1] == "ApasatLeader" && !GameObject.Find("btnLeader").GetComponent<Button>().interactable) Console.WriteLine("btnLeader nu este activ");
                else typeof(controlerButoane).GetMethod(p[1]).Invoke(butoane, null);
                // Builds the scene a button asked for right away, so the next Cadru starts the new
                // scene's scripts instead of running the old scene for one more frame.
                Motor.IncarcaNivelul();
                Motor.Cadru();
                break;
            case "volume":
                // Only sets the slider and runs no frame, so scripts that read it see the value on
                // the next frame command.
                GameObject.Find("VolumMuzica").GetComponent<Slider>().value = float.Parse(p[1]);
                break;
            default:
                Console.WriteLine("Comenzi: frames N, tap, release, press NUME, volume V");
                break;
        }
    }

    /// <summary>What a player would see: the scene, every Text, and the menu's or the game's state, with the track ahead.</summary>
    public static void Afiseaza()
    {
        // Throws if no controlerMuzica exists, so the display needs one in every scene.
        Console.WriteLine($"== scena {Application.loadedLevel}, timpul {Time.time:0.##} s, volumul muzicii {UnityEngine.Object.FindObjectOfType<controlerMuzica>().GetComponent<AudioSource>().volume:0.##}");
        foreach (var g in Motor.obiecte)
            if (g.GetComponent<Text>() is Text t) Console.WriteLine($"   {g.name}: {t.text}");
        if (Application.loadedLevel == 0)
        {
            Console.WriteLine("   btnLeader: " + (GameObject.Find("btnLeader").GetComponent<Button>().interactable ? "activ" : "inactiv"));
            foreach (var n in new[] { "PanouButoane", "PanouSunet", "PanouCredite" }) Console.WriteLine($"   {n} la {GameObject.Find(n).transform.position}");
            return;
        }
        var jucator = GameObject.Find("Jucator");
        var camera = GameObject.Find("Camera Principala");
        Console.WriteLine($"   Jucator la inaltimea {jucator.transform.position.y:0.##}, stare {jucator.GetComponent<Animator>().GetInteger("stareAnimatie")}; " +
            $"viteza {camera.GetComponent<creatorNivel>().vitezaJocului}; camera la {camera.transform.eulerAngles.z} grade; " +
            "sange: " + (GameObject.Find("Sange").GetComponent<SpriteRenderer>().enabled ? "da" : "nu"));
        // pista vazuta de la jucator spre dreapta: inaltimea fiecarei faiante, '.' gol, '*' inamic
        var pista = new string(' ', 20).ToCharArray();
        // Positions are world positions, so they include layerJoc's scroll, and each is rounded to
        // the nearest column from 0 to 19. Example: a tile at x 3.4, y 2 prints '2' in column 3,
        // and an enemy's '*' is never overwritten by the tile under it.
        foreach (Transform t in GameObject.Find("layerJoc").transform)
        {
            int x = (int)Math.Floor(t.position.x + 0.5);
            if (x >= 0 && x < 20 && t.name != "PowerUp" && pista[x] != '*')
                pista[x] = t.name == "inamic(Clone)" ? '*' : t.name == "gol(Clone)" ? '.' : (char)('0' + (int)Math.Round(t.position.y));
        }
        Console.WriteLine("   pista: " + new string(pista));
    }
}
