/*
 * Loads an interstitial ad through an Android Java plugin object when the component wakes. It then
 * polls that object every frame and shows the ad the first time it reports loaded.
 */
using System;

[Serializable]
public class AdmobInterstitial : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    private static AdmobInterstitial s_Controller;
    [NonSerialized]
    private static UnityEngine.AndroidJavaObject jo;
    [NonSerialized]
    private static int iTime;
    [NonSerialized]
    public static string InterUnit_Id = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public bool bol_;
    public AdmobInterstitial()
    {
        this.bol_ = true;
    }


    public virtual void Awake()
    {
        AdmobInterstitial.s_Controller = this;
        // The plugin object is kept in a static field, so a later instance's Awake replaces the
        // object that earlier instances poll.
        AdmobInterstitial.jo = new UnityEngine.AndroidJavaObject("com.example.googleplayplugin.playads");
        AdmobInterstitial.jo.Call("playintads", AdmobInterstitial.InterUnit_Id);
    }

    public virtual void Update()
    {
        if(AdmobInterstitial.jo.Call<bool>("isInterstitialLoaded"))
        {
            if(this.bol_)
            {
                // bol_ starts true from the constructor and is cleared before the first display
                // call, so later frames that still see a loaded ad do not show it again.
                this.bol_ = false;
                AdmobInterstitial.jo.Call("displayInterstitial");
            }

        }

    }

}
