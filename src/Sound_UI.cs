/*
 * Draws a single music toggle button in the lower-left corner of a 1280x800 layout. It plays or
 * stops the assigned AudioSource and stores the choice in the SoundFx preference, which Game_GUI
 * also reads. Start sets the button style and music from the saved value, which defaults to on.
 */
using System;
using UnityScript.Lang;

[Serializable]
public class Sound_UI : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioSource obj;
    public int Swidth;
    public int Sheight;
    public string sound_Tex;
    public UnityEngine.GUISkin gui;
    public Sound_UI()
    {
        // This is the reference layout size that AutoResize scales to the actual screen.
        this.Swidth = 1280;
        this.Sheight = 800;
    }


    public virtual void Start()
    {
        if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
        {
            this.sound_Tex = "MusicOn";
            this.obj.Play();
        }
        else
        {
            this.sound_Tex = "MusicOff";
        }

    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        Sound_UI.AutoResize(this.Swidth, this.Sheight);
        // y = 800 - 106 - 30 = 664, so the 106-high button sits 30 units above the bottom edge,
        // matching its 30-unit left margin.
        if(UnityEngine.GUI.Button(new UnityEngine.Rect(30, this.Sheight - 106 - 30, 97, 106), string.Empty, this.gui.GetStyle(this.sound_Tex)))
        {
            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                this.obj.Play();
            }

            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                UnityEngine.PlayerPrefs.SetInt("SoundFx", 0);
                this.obj.Stop();
                this.sound_Tex = "MusicOff";
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("SoundFx", 1);
                this.obj.Play();
                this.sound_Tex = "MusicOn";
            }

        }

    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        // This is the same scaling as Game_GUI.AutoResize: each axis is scaled by the screen size
        // over the reference size.
        UnityEngine.Vector2 resizeRatio = new UnityEngine.Vector2(UnityEngine.Screen.width / UnityBuiltins.parseFloat(screenWidth), UnityEngine.Screen.height / UnityBuiltins.parseFloat(screenHeight));
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(resizeRatio.x, resizeRatio.y, 1f));
    }

}
