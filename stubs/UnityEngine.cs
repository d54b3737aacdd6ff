// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SocialPlatforms). It is not the
// engine: it holds only the members that the game's scripts call, plus Motor, a frame loop with a small 2D
// physics step, so that the scripts run without Unity. The host builds the scenes and drives Motor.
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        /// <summary>
        /// Unity's Vector3 prints all three components; this one prints only x and y.
        /// </summary>
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Floor(float f) => MathF.Floor(f);
    }

    public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }

    /// <summary>
    /// In Unity, time and deltaTime are read-only and deltaTime varies per frame. Here both are
    /// plain fields, and deltaTime is a fixed 1/64 s that Motor adds to time each frame.
    /// </summary>
    public static class Time { public static float time, deltaTime = 1 / 64f; }

    public class Object
    {
        internal bool distrus;
        public virtual string name { get; set; }
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null ? b.distrus : b is null && a.distrus);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Unity can also clone a component, which copies its whole GameObject; here anything but a
        /// GameObject throws InvalidCastException.
        /// </summary>
        public static Object Instantiate(Object original) => ((GameObject)original).Cloneaza();
        /// <summary>
        /// Unity destroys after the current frame's updates and can destroy a single component.
        /// Here a GameObject and its children go at once, and any other Object is ignored.
        /// </summary>
        public static void Destroy(Object o) => (o as GameObject)?.Distruge();
        /// <summary>
        /// Unity also accepts a component and keeps its GameObject; here a non-GameObject throws.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((GameObject)o).pastrat = true;
        public static T FindObjectOfType<T>() => Motor.Componente<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
        public Collider2D collider2D => gameObject.collider2D;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        internal Component Copie(GameObject g) { var c = (Component)MemberwiseClone(); c.gameObject = g; return c; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool pornit;
        internal void Apeleaza(string metoda, params object[] argumente) =>
            GetType().GetMethod(metoda, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, argumente);
        public void Invoke(string metoda, float intarziere) => Motor.invocari.Add((this, metoda, Time.time + intarziere));
    }

    /// <summary>Position is kept relative to the parent, so a child moves with it.</summary>
    public class Transform : Component, IEnumerable
    {
        Vector3 local;
        Transform tata;
        readonly List<Transform> copii = new();
        public Vector3 eulerAngles;
        public Vector3 position
        {
            get => tata is null ? local : tata.position + local;
            set => local = tata is null ? value : value - tata.position;
        }
        public Transform parent
        {
            get => tata;
            set { var p = position; tata?.copii.Remove(this); tata = value; value?.copii.Add(this); position = p; }
        }
        /// <summary>
        /// Unity rotates about all three axes; here x and y are dropped and only z is summed.
        /// </summary>
        public void Rotate(Vector3 v) => eulerAngles = new Vector3(0, 0, (eulerAngles.z + v.z) % 360);
        public int childCount => copii.Count;
        public Transform GetChild(int i) => copii[i];
        public Transform FindChild(string nume) => copii.Find(c => c.name == nume);
        public IEnumerator GetEnumerator() => copii.ToList().GetEnumerator();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> componente = new();
        internal bool pastrat;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Motor.obiecte.Add(this);
        }
        public T AddComponent<T>() where T : Component, new() => (T)Adauga(new T());
        Component Adauga(Component c)
        {
            c.gameObject = this;
            componente.Add(c);
            (c as MonoBehaviour)?.Apeleaza("Awake");
            return c;
        }
        public T GetComponent<T>() => componente.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => componente.OfType<T>().ToArray();
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public static GameObject Find(string name) => Motor.obiecte.Find(g => g.name == name);
        internal GameObject Cloneaza()
        {
            var g = new GameObject(name + "(Clone)") { tag = tag };
            g.transform.position = transform.position;
            foreach (var c in componente.Skip(1)) g.Adauga(c.Copie(g));
            return g;
        }
        internal void Distruge()
        {
            foreach (Transform c in transform) c.gameObject.Distruge();
            transform.parent = null;
            distrus = true;
            Motor.obiecte.Remove(this);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1;
        public void AddForce(Vector2 f)
        {
            velocity.x += f.x * Time.deltaTime / mass;
            velocity.y += f.y * Time.deltaTime / mass;
        }
    }

    public class Collider2D : Behaviour { public bool isTrigger; public Vector2 size = new Vector2(1, 1); }
    public class BoxCollider2D : Collider2D { }
    public class Sprite : Object { }
    public class SpriteRenderer : Behaviour { public Sprite sprite; }

    public class Animator : Component
    {
        readonly Dictionary<int, int> valori = new();
        /// <summary>
        /// Unity's hash is the same on every run, while string.GetHashCode here can differ between
        /// processes, so a stored hash would not match a later run.
        /// </summary>
        public static int StringToHash(string nume) => nume.GetHashCode();
        public void SetInteger(int id, int valoare) => valori[id] = valoare;
        public int GetInteger(string nume) => valori.GetValueOrDefault(StringToHash(nume));
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public string clip;
        public void Play() => Motor.Spune($"Sunet: {name} reda sursa {Array.IndexOf(GetComponents<AudioSource>(), this) + 1}, {clip}, volum {volume:0.##}");
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefaburi = new();
        /// <summary>Takes a host-built object out of the scene and keeps it as the prefab of that name.</summary>
        public static void Adauga(GameObject prefab) { Motor.obiecte.Remove(prefab); prefaburi[prefab.name] = prefab; }
        /// <summary>
        /// Unity returns null for a missing path and checks the type. Here a missing name throws
        /// KeyNotFoundException and the type is ignored.
        /// </summary>
        public static Object Load(string path, Type tip) => prefaburi[path];
    }

    /// <summary>Kept in a file, one key=value a line, so that values survive a restart.</summary>
    public static class PlayerPrefs
    {
        public static string cale = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
        static Dictionary<string, string> Citeste() =>
            File.Exists(cale) ? File.ReadAllLines(cale).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new();
        static void Scrie(string cheie, string valoare)
        {
            var d = Citeste();
            d[cheie] = valoare;
            File.WriteAllLines(cale, d.Select(p => p.Key + "=" + p.Value));
        }
        public static void SetString(string cheie, string valoare) => Scrie(cheie, valoare);
        public static void SetInt(string cheie, int valoare) => Scrie(cheie, valoare.ToString());
        public static string GetString(string cheie) => Citeste().GetValueOrDefault(cheie, "");
        public static int GetInt(string cheie) => int.TryParse(GetString(cheie), out var v) ? v : 0;
    }

    public enum SystemLanguage { Arabic, Chinese, English, French, German, Italian, Japanese, Portuguese, Romanian, Russian, Spanish, Unknown }

    public static class Application
    {
        public static int targetFrameRate, loadedLevel = -1;
        public static bool isEditor;
        public static SystemLanguage systemLanguage =
            Enum.TryParse(new CultureInfo(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName).EnglishName, out SystemLanguage l) ? l : SystemLanguage.Unknown;
        public static void LoadLevel(int nivel) => Motor.nivelCerut = nivel;
        public static void Quit() { Motor.Spune("Jocul se inchide"); Motor.oprit = true; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; }

    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        public static readonly List<Touch> atingeri = new();
        public static bool mouseApasat, mouseEliberat;
        public static int touchCount => atingeri.Count;
        public static Touch GetTouch(int i) => atingeri[i];
        /// <summary>
        /// Unity also reports buttons 1 and 2; here only the left button ever reads as pressed.
        /// </summary>
        public static bool GetMouseButtonDown(int buton) => buton == 0 && mouseApasat;
        public static bool GetMouseButtonUp(int buton) => buton == 0 && mouseEliberat;
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long scor, string tabla, Action<bool> raspuns) => Active.ReportScore(scor, tabla, raspuns);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }

    /// <summary>The engine's part: the frame loop, the physics step and scene loading. Not Unity's API.</summary>
    public static class Motor
    {
        public static readonly List<GameObject> obiecte = new();
        internal static readonly List<(MonoBehaviour tinta, string metoda, float cand)> invocari = new();
        public static readonly Dictionary<int, Action> scene = new();
        public static readonly List<string> jurnal = new();
        public static float gravitatie = -9.81f;
        public static bool oprit;
        internal static int? nivelCerut;
        static readonly HashSet<(Collider2D, Collider2D)> atingeri = new();

        public static void Spune(string text) { jurnal.Add(text); Console.WriteLine(text); }

        internal static List<T> Componente<T>() => obiecte.SelectMany(g => g.componente).OfType<T>().ToList();

        static void Apeleaza(string metoda)
        {
            foreach (var s in Componente<MonoBehaviour>())
                if (!s.gameObject.distrus) s.Apeleaza(metoda);
        }

        public static void Cadru()
        {
            Time.time += Time.deltaTime;
            foreach (var s in Componente<MonoBehaviour>())
                if (!s.gameObject.distrus && !s.pornit) { s.pornit = true; s.Apeleaza("Start"); }
            // Unity runs FixedUpdate on its own fixed step, zero or more times a frame; here it
            // runs exactly once each frame, before the physics step.
            Apeleaza("FixedUpdate");
            Fizica();
            Apeleaza("Update");
            foreach (var i in invocari.Where(i => i.cand <= Time.time).ToList())
            {
                invocari.Remove(i);
                if (!i.tinta.gameObject.distrus) i.tinta.Apeleaza(i.metoda);
            }
            Input.atingeri.Clear();
            Input.mouseApasat = Input.mouseEliberat = false;
            IncarcaNivelul();
        }

        /// <summary>Does what Application.LoadLevel asked for: every object not kept is destroyed, then the scene is built.</summary>
        public static void IncarcaNivelul()
        {
            if (nivelCerut is not int nivel) return;
            nivelCerut = null;
            foreach (var g in obiecte.Where(g => !g.pastrat).ToList()) g.Distruge();
            invocari.RemoveAll(i => i.tinta.gameObject.distrus);
            atingeri.Clear();
            Application.loadedLevel = nivel;
            Spune($"Se incarca scena {nivel}");
            scene[nivel]();
        }

        static bool Suprapuse(Collider2D a, Collider2D b, float dy) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) < (a.size.x + b.size.x) / 2 && dy < (a.size.y + b.size.y) / 2;

        /// <summary>Gravity, landing on top of solid colliders and trigger entries; no rotation, friction or side collisions.</summary>
        static void Fizica()
        {
            float dt = Time.deltaTime;
            var colidere = Componente<Collider2D>().Where(c => c.enabled).ToList();
            foreach (var corp in Componente<Rigidbody2D>())
            {
                corp.velocity.y += gravitatie * corp.gravityScale * dt;
                var t = corp.transform;
                var c = corp.collider2D;
                float josVechi = t.position.y - (c is null ? 0 : c.size.y / 2);
                t.position = t.position + new Vector3(corp.velocity.x * dt, corp.velocity.y * dt, 0);
                if (c is null) continue;
                foreach (var alt in colidere)
                {
                    if (!c.enabled || alt.gameObject == corp.gameObject) continue;
                    float sus = alt.transform.position.y + alt.size.y / 2;
                    if (alt.isTrigger)
                    {
                        if (!Suprapuse(c, alt, Math.Abs(t.position.y - alt.transform.position.y))) atingeri.Remove((c, alt));
                        else if (atingeri.Add((c, alt)))
                        {
                            foreach (var s in alt.GetComponents<MonoBehaviour>()) s.Apeleaza("OnTriggerEnter2D", c);
                            foreach (var s in c.GetComponents<MonoBehaviour>()) s.Apeleaza("OnTriggerEnter2D", alt);
                        }
                    }
                    else if (!c.isTrigger && corp.velocity.y <= 0 && josVechi >= sus - 0.001f
                             && t.position.y - c.size.y / 2 < sus && Suprapuse(c, alt, 0))
                    {
                        t.position = new Vector3(t.position.x, sus + c.size.y / 2, t.position.z);
                        corp.velocity.y = 0;
                    }
                }
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { void Authenticate(Action<bool> raspuns); }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long scor, string tabla, Action<bool> raspuns);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Slider : Behaviour { public float value = 1; }
    public class Button : Behaviour { public bool interactable = true; }
}
