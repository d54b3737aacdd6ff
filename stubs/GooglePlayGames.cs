// Stand-in for Google Play Games (sign-in and leaderboard). It is not the plug-in and reaches no server: a
// plain local platform that signs in a local player and keeps the leaderboards in memory.
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        /// <summary>Set to false to have the sign-in refused.</summary>
        public static bool autentificareAcceptata = true;
        public static readonly Dictionary<string, long> clasament = new();

        public static void Activate() => Social.Active = new PlayGamesPlatform();
        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> raspuns)
        {
            Motor.Spune(autentificareAcceptata ? "Play Games: jucatorul local este conectat" : "Play Games: conectarea a fost refuzata");
            raspuns(autentificareAcceptata);
        }

        /// <summary>Keeps the highest score posted to each leaderboard.</summary>
        public void ReportScore(long scor, string tabla, Action<bool> raspuns)
        {
            clasament[tabla] = Math.Max(scor, clasament.GetValueOrDefault(tabla));
            Motor.Spune($"Play Games: scorul {scor} trimis la {tabla}");
            raspuns(true);
        }

        public void ShowLeaderboardUI() =>
            Motor.Spune("Play Games, clasament: " + string.Join(", ", clasament.Select(p => $"{p.Key} = {p.Value}")));
    }
}
