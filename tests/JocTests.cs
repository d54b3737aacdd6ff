/*
 * xUnit tests that play the game through the host. xUnit makes a new instance for every test, so
 * each test starts from a fresh menu via Baza.Porneste. The tests then send the commands a player
 * would type and check scene objects, controller fields, PlayerPrefs and the lines Motor.Spune
 * logged. Engine, input and social state are static and shared, so parallel runs are off, and each
 * start resets what an earlier test may have left. Frames are 1/64 s, so 64 frames make one second
 * of game time.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's menu with a PlayerPrefs file of its own, as `dotnet run --project host` does.</summary>
public abstract class Baza
{
    /// <summary>
    /// Tests that need another language or flag call Porneste again on top of this start.
    /// </summary>
    protected Baza() => Porneste(SystemLanguage.English);

    protected static void Porneste(SystemLanguage limba, bool conectare = true, bool editor = false)
    {
        // A fresh, empty temp file on each start means a high score saved by one test is never
        // read by another; Citeste treats the empty file as having no keys.
        PlayerPrefs.cale = Path.GetTempFileName();
        Application.systemLanguage = limba;
        Application.isEditor = editor;
        PlayGamesPlatform.autentificareAcceptata = conectare;
        // An Exit pressed in an earlier test leaves this true, and the frames command would then
        // run no frames.
        Motor.oprit = false;
        // Motor.jurnal and Time.time are not reset, so tests that count log lines clear the log
        // themselves.
        Gazda.Porneste();
    }

    protected static void Comanda(string comanda) => Gazda.Executa(comanda);
    protected static GameObject Gaseste(string nume) => GameObject.Find(nume);
    protected static string Text(string nume) => Gaseste(nume).GetComponent<Text>().text;
    protected static GameObject Jucator => Gaseste("Jucator");
    protected static Rigidbody2D Corp => Jucator.rigidbody2D;
    protected static int Stare => Jucator.GetComponent<Animator>().GetInteger("stareAnimatie");
    protected static controlerScor Scor => Gaseste("Camera Principala").GetComponent<controlerScor>();
    protected static creatorNivel Creator => Gaseste("Camera Principala").GetComponent<creatorNivel>();
    /// <summary>
    /// Counts the lines AudioSource.Play logs that name the clip, for example "Sunet: Camera
    /// Principala reda sursa 1, saritura, volum 1".
    /// </summary>
    protected static int Sunete(string clip) => Motor.jurnal.Count(l => l.StartsWith("Sunet") && l.Contains(clip));

    /// <summary>Presses Play with 10 lives; a floating player neither falls nor lands.</summary>
    protected static void Joaca(bool plutitor = false)
    {
        Comanda("press ApasatJoc");
        // Set after the press, once the game scene's controllers exist, so every test starts from
        // 10 lives.
        Scor.Vieti = 10;
        // With gravityScale 0 the physics step adds nothing to the vertical velocity, so the
        // player stays at y 1.
        if (plutitor) Corp.gravityScale = 0;
        // Cleared after the load and its first frame, so counts see only what the test does next.
        Motor.jurnal.Clear();
    }

    protected static void Cade()
    {
        // Puts the player far below its starting height of 1, and the single frame lets the
        // scripts react.
        Jucator.transform.position = new Vector2(0, -4);
        Comanda("frames 1");
    }

    /// <summary>Runs frames until the condition holds; false if it never did.</summary>
    protected static bool Asteapta(Func<bool> conditie, int cadre)
    {
        // The condition is checked after each frame, never before the first, and at most cadre
        // frames run.
        for (; cadre > 0; cadre--)
        {
            Comanda("frames 1");
            if (conditie()) return true;
        }
        return false;
    }

    protected static void AtingeJucatorul(GameObject obiect)
    {
        // Placing the object on the player makes the two boxes overlap in the next physics step.
        // That step calls OnTriggerEnter2D on both objects' scripts, once for this entry.
        obiect.transform.position = Jucator.transform.position;
        Comanda("frames 1");
    }

    protected static GameObject AtingePowerUp(string rasplata)
    {
        var powerUp = Gaseste("PowerUp");
        // Replaces the random reward the host picked with the named one.
        powerUp.GetComponent<SpriteRenderer>().sprite = new Sprite { name = rasplata };
        AtingeJucatorul(powerUp);
        return powerUp;
    }
}

public class Joburi : Baza
{
    [Fact]
    public void MeniulEsteInLimbaDispozitivului()
    {
        Porneste(SystemLanguage.Romanian);
        // Inapoi1 and Inapoi2 both get the one Back text.
        Assert.Equal(new[] { "Joacă", "Opțiuni sunet", "Credite", "Ieșire", "Instrucțiuni", "Înapoi", "Înapoi" },
            new[] { "Joaca", "Sunet", "Credite", "Sfarsit", "Instructiuni", "Inapoi1", "Inapoi2" }.Select(Text));
    }

    [Fact]
    public void ConectareaActiveazaButonulDeClasament()
    {
        Assert.True(Gaseste("btnLeader").GetComponent<Button>().interactable);
        Assert.Contains(Motor.jurnal, l => l.Contains("jucatorul local este conectat"));
    }

    [Fact]
    public void ButoaneleMeniului()
    {
        var panouri = new[] { "PanouButoane", "PanouSunet", "PanouCredite" };
        Vector3[] Pozitii() => panouri.Select(p => Gaseste(p).transform.position).ToArray();
        var p0 = Pozitii();
        Comanda("press ApasatSunet");
        // Worked example: after Sound, PanouSunet is at (0, 0), where the buttons were, and
        // PanouButoane is at (20, 0). Back swaps them again.
        Assert.Equal(new[] { p0[1], p0[0], p0[2] }, Pozitii());
        Comanda("press ApasatSunetInapoi");
        Assert.Equal(p0, Pozitii());
        Comanda("press ApasatCredite");
        // Credits works the same way, with the panel that starts at -20.
        Assert.Equal(new[] { p0[2], p0[1], p0[0] }, Pozitii());
        Comanda("press ApasatCrediteInapoi");
        Assert.Equal(p0, Pozitii());
        Comanda("press ApasatLeader");
        Assert.Contains(Motor.jurnal, l => l.StartsWith("Play Games, clasament"));
        Comanda("press ApasatJoc");
        Assert.Equal(1, Application.loadedLevel);
        // Play left the menu, where press finds no buttons, so the menu is started again before
        // Exit.
        Porneste(SystemLanguage.English);
        Comanda("press ApasatSfarsit");
        Assert.True(Motor.oprit);
    }

    [Fact]
    public void MuzicaSupravietuiesteSiUrmeazaSliderul()
    {
        var muzica = UnityEngine.Object.FindObjectOfType<controlerMuzica>();
        Comanda("volume 0.3");
        Comanda("frames 1");
        Assert.Equal(0.3f, muzica.GetComponent<AudioSource>().volume);
        Joaca();
        Comanda("frames 1");
        Assert.Equal(0.3f, muzica.GetComponent<AudioSource>().volume);
        Porneste(SystemLanguage.English);
        // Meniu builds a new Muzica object on every load, so Single asserts that after the reload
        // only the first, kept controller is left.
        Assert.False(muzica == null);
        Assert.Same(muzica, Assert.Single(Motor.obiecte.SelectMany(g => g.GetComponents<controlerMuzica>())));
    }

    [Fact]
    public void EfecteleSonoreFolosescSursaLorSiVolumulMuzicii()
    {
        Comanda("volume 0.4");
        Comanda("frames 1");
        Joaca();
        var camera = Gaseste("Camera Principala");
        // Each sound name must play the camera source at that index, in the order Gazda.Joc added
        // them.
        foreach (var (nume, sursa) in new[] { ("sare", 1), ("powerup", 2), ("moare", 3), ("moareJucator", 4) })
        {
            Motor.jurnal.Clear();
            camera.GetComponent<controlerSunet>().faSunetul(nume);
            Assert.Contains($"sursa {sursa},", Assert.Single(Motor.jurnal));
        }
        Motor.jurnal.Clear();
        // An unknown name plays nothing.
        camera.GetComponent<controlerSunet>().faSunetul("altceva");
        Assert.Empty(Motor.jurnal);
        Assert.All(camera.GetComponents<AudioSource>(), s => Assert.Equal(0.4f, s.volume));
    }

    [Fact]
    public void PistaSeConstruiesteSiDeruleaza()
    {
        Joaca(plutitor: true);
        // The clones that exist once the game scene starts: 30 of each tile kind and 10 enemies.
        foreach (var (nume, numar) in new[] { ("pamant_stanga", 30), ("pamant_centru", 30), ("pamant_dreapta", 30), ("gol", 30), ("inamic", 10) })
            Assert.Equal(numar, Motor.obiecte.Count(g => g.name == nume + "(Clone)"));
        var layerJoc = Gaseste("layerJoc").transform;
        var layerFundal = Gaseste("layerFundal").transform;
        var creator = Creator;
        for (int i = 0; i < 640; i++)
        {
            float x = layerJoc.position.x, fundal = layerFundal.position.x;
            Comanda("frames 1");
            // Each frame the track moves vitezaJocului times deltaTime, for example 0.1 units at
            // speed 6.4, and the background moves a quarter of that.
            Assert.Equal(x - creator.vitezaJocului / 64, layerJoc.position.x, 3);
            Assert.Equal(fundal - creator.vitezaJocului / 256, layerFundal.position.x, 3);
            // No tile may scroll further left than x -5; the PowerUp is checked on its own.
            Assert.All(layerJoc.Cast<Transform>().Where(t => t.name != "PowerUp"), t => Assert.True(t.position.x >= -5));
        }
        // After 640 frames, or 10 s, the starting ground has been destroyed.
        Assert.Null(Gaseste("StartPamant"));
        Assert.InRange(layerJoc.childCount, 21, 26);

        // Randul de faiante, de la stanga la dreapta: S stanga, C centru, D dreapta, G gol.
        var faiante = layerJoc.Cast<Transform>().Where(t => t.name.StartsWith("pamant") || t.name.StartsWith("gol"))
            .OrderBy(t => t.position.x).ToList();
        // "pamant_" has 7 characters, so index 7 holds the s, c or d of stanga, centru or dreapta.
        var tipuri = new string(faiante.Select(t => t.name.StartsWith("gol") ? 'G' : char.ToUpper(t.name[7])).ToArray());
        // Every whole stretch is a left edge, 1 to 7 centre tiles and a right edge, and stretches
        // are split by 1 or 2 gaps. The first and last stretch may be cut off at the ends of the
        // window.
        Assert.Matches("^(G{0,2}S?C{0,7}D)?(G{1,2}SC{1,7}D)*(G{0,2}|G{1,2}SC{0,7})$", tipuri);
        for (int i = 1; i < faiante.Count; i++)
        {
            // Tiles sit exactly one unit apart, with gaps counted as tiles.
            Assert.Equal(1, faiante[i].position.x - faiante[i - 1].position.x, 3);
            int dreapta = tipuri.LastIndexOf('D', i);
            if (tipuri[i] == 'S' && dreapta >= 0)
                Assert.InRange(faiante[i].position.y - faiante[dreapta].position.y, -1, 1);
        }
        Assert.All(faiante, t => Assert.InRange(t.position.y, 0, 3));
        foreach (var inamic in layerJoc.Cast<Transform>().Where(t => t.name == "inamic(Clone)"))
        {
            var sub = Assert.Single(faiante, t => Math.Abs(t.position.x - inamic.position.x) < 0.01f);
            Assert.StartsWith("pamant_centru", sub.name);
            // Enemies stand only on centre tiles, 2.75 above the tile's centre.
            Assert.Equal(sub.position.y + 2.75f, inamic.position.y, 3);
        }
    }

    [Fact]
    public void AtingereaSare()
    {
        Joaca();
        Comanda("tap");
        // The tap command runs a frame itself, so the jump shows at once.
        Assert.True(Corp.velocity.y > 0);
        Assert.Equal(1, Sunete("saritura"));
        Comanda("frames 1");
        Assert.Equal(1, Stare);
        Comanda("release");
        Assert.True(Asteapta(() => Stare == 0, 80));
        // Lands exactly at y 1, because the physics step snaps the bottom onto the ground's top:
        // 0.5 plus half of 1.
        Assert.Equal(1f, Jucator.transform.position.y);
        Assert.Equal(1, Sunete("saritura"));
    }

    [Fact]
    public void InamiculIlLoveste()
    {
        Joaca();
        AtingeJucatorul(Motor.obiecte.First(g => g.name == "inamic(Clone)"));
        // The hit throws the player up and forward and turns its collider off, and the physics
        // step skips disabled colliders.
        Assert.True(Corp.velocity.x > 0 && Corp.velocity.y > 0);
        Assert.False(Jucator.collider2D.enabled);
        Assert.True(Gaseste("Sange").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(1, Sunete("lovitura"));
        // The life is taken within 100 frames rather than at the moment of the hit.
        Assert.True(Asteapta(() => Scor.Vieti == 9, 100));
    }

    [Fact]
    public void PowerUpulDaPuncteSiRevine()
    {
        Joaca(plutitor: true);
        var powerUp = Gaseste("PowerUp");
        var inaltimi = new List<float>();
        for (int i = 0; i < 60; i++)
        {
            Comanda("frames 1");
            inaltimi.Add(powerUp.transform.position.y);
        }
        // Sampled over 60 frames, the PowerUp bobs by between 1 and 1.1 units.
        Assert.InRange(inaltimi.Max() - inaltimi.Min(), 1, 1.1f);

        int puncte = Scor.Puncte;
        AtingePowerUp("rasplata_0");
        Assert.InRange(Scor.Puncte - puncte, 10, 11);
        // Once taken, the PowerUp is moved high above the track.
        Assert.True(powerUp.transform.position.y > 25);
        Assert.Equal(1, Sunete("powerup"));
        var creator = Creator;
        void RevinePeste5VirgulaCinci(float atins)
        {
            // Waits up to 640 frames, or 10 s, for it to come back down onto the visible track.
            Assert.True(Asteapta(() => powerUp.transform.position.y < 20 && powerUp.transform.position.x > 5, 64 * 10));
            // It comes back between 3 and 9.02 s after it was taken.
            Assert.InRange(Time.time - atins, 3, 9.02f);
            // It returns on creatorNivel's pozFaianta tile, 5.5 units up, the same height
            // Gazda.Joc gives it at the start.
            Assert.Equal(creator.pozFaianta.transform.position.x, powerUp.transform.position.x, 3);
            Assert.Equal(creator.pozFaianta.transform.position.y + 5.5f, powerUp.transform.position.y, 3);
        }
        RevinePeste5VirgulaCinci(Time.time);

        // iesit din pista prin stanga: pus din nou la fel
        Assert.True(Asteapta(() => powerUp.transform.position.x < -5, 64 * 10));
        RevinePeste5VirgulaCinci(Time.time);
    }

    [Fact]
    public void ScorulCelMaiMareScorSiVietileSeAfiseaza()
    {
        Joaca();
        Scor.Puncte = 5;
        Comanda("frames 1");
        Assert.Equal("Score: " + Scor.Puncte, Text("Scor"));
        Assert.Equal("High score: 0", Text("CelMaiMareScor"));
        Assert.Equal("Lives: 10", Text("Vieti"));
    }

    [Fact]
    public void CelMaiMareScorRamaneIntreRulari()
    {
        Joaca();
        Scor.Puncte = 7;
        Cade();
        Assert.Equal(7, PlayerPrefs.GetInt("scor"));
        // The high score is saved with a second key, whose value is 32 characters long.
        Assert.Equal(32, PlayerPrefs.GetString("scor_hash").Length);
        // A second later the game scene is reloaded, and the next frame shows the saved score.
        Comanda("frames 64");
        Comanda("frames 1");
        Assert.Equal("High score: 7", Text("CelMaiMareScor"));
    }

    [Fact]
    public void CadereaIaOViataSiReincarcaJocul()
    {
        Joaca();
        Cade();
        // A fall costs one life and plays the death sound once.
        Assert.Equal(9, Scor.Vieti);
        Assert.Equal(1, Sunete("moarte"));
        Jucator.transform.position = new Vector2(0, 1);
        Comanda("frames 1");
        Cade();
        // A second fall before the reload costs no further life.
        Assert.Equal(9, Scor.Vieti);
        // Counting the first fall's own frame, the reload comes on the 65th frame, 64 frames or 1
        // s after it.
        Comanda("frames 61");
        Assert.DoesNotContain("Se incarca scena 1", Motor.jurnal);
        Comanda("frames 1");
        Assert.Contains("Se incarca scena 1", Motor.jurnal);
        // The reloaded scene puts the player back at its start height and keeps the lives.
        Assert.Equal(1f, Jucator.transform.position.y);
        Assert.Equal(9, Scor.Vieti);
    }

    [Fact]
    public void ReclameleSeCerLaFiecarePornireAJocului()
    {
        Motor.jurnal.Clear();
        Comanda("press ApasatJoc");
        Scor.Vieti = 10;
        Cade();
        Comanda("frames 65");
        // One banner and one interstitial request come from the start by Play, and one more of
        // each from the reload after the fall.
        Assert.Equal(2, Motor.jurnal.Count(l => l == "Reclama: banner YOUR_BANNER_AD_UNIT_ID, pozitia Top"));
        Assert.Equal(2, Motor.jurnal.Count(l => l == "Reclama: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID incarcat"));
    }
}

public class Reguli : Baza
{
    [Fact]
    public void ChinezaEsteEnglezaInMeniuSiChinezaInJoc()
    {
        Porneste(SystemLanguage.Chinese);
        // A Chinese device gets the English menu but the Chinese HUD.
        Assert.Equal("Play", Text("Joaca"));
        Joaca();
        Comanda("frames 1");
        Assert.Equal("生命: 10", Text("Vieti"));
    }

    [Fact]
    public void ConectareaRefuzataLasaButonulInactiv()
    {
        Porneste(SystemLanguage.English, conectare: false);
        Assert.False(Gaseste("btnLeader").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ADouaSarituraInAerSeFaceATreiaNu()
    {
        Joaca();
        Comanda("tap");
        Comanda("frames 10");
        float v = Corp.velocity.y;
        Comanda("tap");
        // The second tap in the air adds more than 5 to the upward velocity; the third adds
        // nothing and plays no sound.
        Assert.True(Corp.velocity.y > v + 5);
        v = Corp.velocity.y;
        Comanda("tap");
        Assert.True(Corp.velocity.y < v);
        Assert.Equal(2, Sunete("saritura"));
    }

    [Fact]
    public void TinutApasatSareIarLaAterizareEliberatNu()
    {
        Joaca();
        Comanda("tap");
        // With no release command the touch still counts as held, and a second jump follows within
        // 66 frames.
        Assert.True(Asteapta(() => Sunete("saritura") == 2, 66));
        Comanda("release");
        Assert.True(Asteapta(() => Stare == 0, 80));
        // After the release, landing starts no new jump.
        Comanda("frames 10");
        Assert.Equal(2, Sunete("saritura"));
        Assert.Equal(0, Stare);
    }

    [Fact]
    public void InEditorSareCuMouseulNuCuAtingerea()
    {
        Porneste(SystemLanguage.English, editor: true);
        Joaca();
        Comanda("tap");
        // In the editor a touch is ignored.
        Assert.Equal(0, Sunete("saritura"));
        // The flag lasts one frame, because Cadru clears it.
        Input.mouseApasat = true;
        Comanda("frames 1");
        Assert.Equal(1, Sunete("saritura"));

        Porneste(SystemLanguage.English, editor: false);
        Joaca();
        Input.mouseApasat = true;
        Comanda("frames 1");
        // Outside the editor the mouse is ignored.
        Assert.Equal(0, Sunete("saritura"));
    }

    [Fact]
    public void PowerUpulIntoarceCamerasiAruncaJucatorul()
    {
        Joaca();
        AtingePowerUp("rasplata_1");
        // rasplata_1 turns the camera half a turn.
        Assert.Equal(180f, Gaseste("Camera Principala").transform.eulerAngles.z);
        Comanda("frames 1");
        AtingePowerUp("rasplata_2");
        // rasplata_2 throws the player up faster than 15 units a second.
        Assert.True(Corp.velocity.y > 15);
    }

    [Fact]
    public void CelMaiMareScorSeSalveazaDoarMaiMareIarUnulFalsificatDevine0()
    {
        PlayerPrefs.SetInt("scor", 5);
        Joaca();
        // A score put straight into the prefs is reset to 0 when the game starts, and after a
        // frame of play as well.
        Assert.Equal(0, PlayerPrefs.GetInt("scor"));
        foreach (var puncte in new[] { 7, 3 })
        {
            Scor.Puncte = puncte;
            Cade();
            // 7 is kept after the game that scores 3, as only a higher score is saved.
            Assert.Equal(7, PlayerPrefs.GetInt("scor"));
            // Allows one second for the reload before the next fall.
            Comanda("frames 64");
        }
        PlayerPrefs.SetInt("scor", 50);
        Comanda("frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("scor"));
        Assert.Equal("High score: 0", Text("CelMaiMareScor"));
    }

    [Fact]
    public void UltimaViataArataReclamaTrimiteScorulSiDuceInMeniu()
    {
        Joaca();
        Scor.Vieti = 1;
        Scor.Puncte = 4;
        Cade();
        // The last life shows the interstitial, posts the score and loads the menu, all within the
        // falling frame.
        Assert.Contains("Reclama: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID afisat", Motor.jurnal);
        Assert.Contains("Play Games: scorul 4 trimis la YOUR_LEADERBOARD_ID", Motor.jurnal);
        // The check is at least 4 because the static leaderboard keeps the highest score any
        // earlier test posted.
        Assert.True(PlayGamesPlatform.clasament["YOUR_LEADERBOARD_ID"] >= 4);
        Assert.Equal(0, Application.loadedLevel);
        // A new controller reports 10 lives, so the count was put back for the next game.
        Assert.Equal(10, new controlerScor().Vieti);
    }

    [Fact]
    public void VitezaCrescePeste5SecundeSiDupaMeniu()
    {
        // Spends 320 frames, or 5 s, in the menu before Play.
        Comanda("frames 320");
        Joaca(plutitor: true);
        // 703 frames are about 10.98 s of play, and the speed is then 7.5.
        Comanda("frames 703");
        Assert.Equal(7.5f, Creator.vitezaJocului);
        // Unity's own step of 0.02 s never sums to a whole 5 s.
        Time.deltaTime = 0.02f;
        try { Comanda("frames 250"); }
        finally { Time.deltaTime = 1 / 64f; }
        // The 250 steps of 0.02 s come to nominally 5 s more, and the speed rises once more, to 8.
        Assert.Equal(8f, Creator.vitezaJocului);
    }
}
