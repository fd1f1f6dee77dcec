// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaObject) and for the Android ad plug-in
// com.example.googleplayplugin.playads that it creates by that Java class name. No network: an
// interstitial counts as loaded once requested; showing one is printed and counted.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly object instance;

        public AndroidJavaObject(string className) => this.instance = Activator.CreateInstance(Type.GetType(className, true));

        public void Call(string methodName, params object[] args) => this.Call<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)this.instance.GetType().GetMethod(methodName).Invoke(this.instance, args);
    }
}

namespace com.example.googleplayplugin
{
    public class playads
    {
        public static readonly List<string> requests = new List<string>();
        public static int shown;
        bool loaded;

        public void playintads(string adUnitId)
        {
            requests.Add(adUnitId);
            this.loaded = true;
            Console.WriteLine("interstitial requested for " + adUnitId);
        }

        public bool isInterstitialLoaded() => this.loaded;

        public void displayInterstitial() => Console.WriteLine("interstitial shown (" + ++shown + " in all)");
    }
}
