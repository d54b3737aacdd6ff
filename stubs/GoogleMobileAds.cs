// Stand-in for Google Mobile Ads. It is not the SDK and shows no real ads: the banner and the interstitial
// print a line where the ad would appear.
namespace GoogleMobileAds.Common
{
    public static class AfisajReclame
    {
        public static void Spune(string text) => UnityEngine.Motor.Spune("Reclama: " + text);
    }
}

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    public enum AdPosition { Top, Bottom }

    public class AdSize { public static readonly AdSize SmartBanner = new(); }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class BannerView
    {
        readonly string unitate;
        readonly AdPosition pozitie;
        public BannerView(string adUnitId, AdSize marime, AdPosition pozitie) { unitate = adUnitId; this.pozitie = pozitie; }
        public void LoadAd(AdRequest cerere) => AfisajReclame.Spune($"banner {unitate}, pozitia {pozitie}");
    }

    public class InterstitialAd
    {
        readonly string unitate;
        bool incarcata;
        public InterstitialAd(string adUnitId) => unitate = adUnitId;
        public void LoadAd(AdRequest cerere) { incarcata = true; AfisajReclame.Spune($"interstitial {unitate} incarcat"); }
        public bool IsLoaded() => incarcata;
        public void Show() { AfisajReclame.Spune($"interstitial {unitate} afisat"); incarcata = false; }
    }
}
