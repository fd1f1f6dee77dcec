/*
 * Draws the in-game interface: a pause button, a pause panel and a game-over panel showing the
 * score and the high score. Other code feeds in the score through setScore and ends the run
 * through setGameOver. Each OnGUI pass then draws exactly one of the three states, and game over
 * takes precedence over pause. Every Rect is laid out for 1280x800 and scaled by AutoResize. Sound
 * is governed by the PlayerPrefs key SoundFx, which defaults to 1 (on) and is also read by
 * Sound_UI.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Game_GUI : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin gui;
    public UnityEngine.Texture main_bg;
    public string sound_Tex;
    public int Swidth;
    public int Sheight;
    public UnityEngine.Texture popUp_bg;
    public UnityEngine.Texture Pause_bg;
    public bool pause_bool;
    public UnityEngine.AudioClip butn_Sound;
    public string music_Tex;
    public UnityEngine.GameObject BgSound;
    public bool GameOver;
    public int score_;

    /// <summary>
    /// Set by the rest of the game when the run ends; OnGUI then draws the game-over panel.
    /// </summary>
    public virtual void setGameOver(bool over)
    {
        this.GameOver = over;
    }

    public virtual void Start()
    {
        // This is the reference resolution for every Rect below; AutoResize maps it onto the real
        // screen.
        this.Swidth = 1280;
        this.Sheight = 800;
        // The added AudioSource plays the button click. Each click checks SoundFx again, so
        // turning sound off silences the clicks.
        this.gameObject.AddComponent(typeof(UnityEngine.AudioSource));
        this.audio.clip = this.butn_Sound;
        // sound_Tex names the skin style for the sound toggle, so that button shows the saved
        // state when the scene starts.
        if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
        {
            this.sound_Tex = "Sound_On";
            this.BgSound.audio.Play();
        }
        else
        {
            this.sound_Tex = "Sound_Off";
        }

    }

    public virtual void OnGUI()
    {
        // This has to run before any drawing in the pass, because it sets the GUI.matrix that all
        // later Rects go through.
        Game_GUI.AutoResize(this.Swidth, this.Sheight);
        if(this.GameOver)
        {
            // A score above the saved best becomes the new best before the panel shows it.
            if(this.score_ > UnityEngine.PlayerPrefs.GetInt("HighScore", 0))
            {
                UnityEngine.PlayerPrefs.SetInt("HighScore", this.score_);
            }

            this.PopUp();
        }
        else if(this.pause_bool)
        {
            this.PausePopUp();
        }
        else if(!this.pause_bool)
        {
            // x = 1280 - 85 = 1195, so the 79-wide button ends at 1274, near the right edge of the
            // reference layout.
            if(UnityEngine.GUI.Button(new UnityEngine.Rect(this.Swidth - 85, 30, 79, 75), string.Empty, this.gui.GetStyle("Pause_Button")))
            {
                if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
                {
                    this.audio.Play();
                }

                // Setting timeScale to 0 freezes time-scaled gameplay, while OnGUI keeps running
                // so the pause panel stays usable.
                UnityEngine.Time.timeScale = 0;
                this.pause_bool = true;
            }

        }

    }

    /// <summary>
    /// The stored score is drawn and compared with the high score on each OnGUI pass while GameOver
    /// is set.
    /// </summary>
    public virtual void setScore(int pscore_)
    {
        this.score_ = pscore_;
    }

    public virtual void PausePopUp()
    {
        // The group is centred: 640 - 312 = 328 and 400 - 237 = 163, so the 624x474 panel spans x
        // 328 to 952 and y 163 to 637. The buttons inside use coordinates relative to the group.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(this.Swidth / 2 - 312, this.Sheight / 2 - 237, 624, 474));
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, 624, 474), this.Pause_bg);
        // The toggle flips the saved preference and starts or stops the background music. The
        // click sound plays only when sound is being turned on.
        if(UnityEngine.GUI.Button(new UnityEngine.Rect(199, 150, 226, 74), string.Empty, this.gui.GetStyle(this.sound_Tex)))
        {
            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                UnityEngine.PlayerPrefs.SetInt("SoundFx", 0);
                this.BgSound.audio.Stop();
                this.sound_Tex = "Sound_Off";
            }
            else
            {
                UnityEngine.PlayerPrefs.SetInt("SoundFx", 1);
                this.BgSound.audio.Play();
                this.audio.Play();
                this.sound_Tex = "Sound_On";
            }

        }

        if(UnityEngine.GUI.Button(new UnityEngine.Rect(132, 354, 91, 90), string.Empty, this.gui.GetStyle("Home")))
        {
            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                this.audio.Play();
            }

            // Time.timeScale is global and survives a scene load, so it is restored to 1 before
            // leaving the paused scene.
            UnityEngine.Time.timeScale = 1;
            UnityEngine.Application.LoadLevel(0);
        }

        if(UnityEngine.GUI.Button(new UnityEngine.Rect(267, 354, 91, 90), string.Empty, this.gui.GetStyle("Retry")))
        {
            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                this.audio.Play();
            }

            UnityEngine.Time.timeScale = 1;
            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
        }

        if(UnityEngine.GUI.Button(new UnityEngine.Rect(403, 354, 91, 90), string.Empty, this.gui.GetStyle("Play")))
        {
            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                this.audio.Play();
            }

            UnityEngine.Time.timeScale = 1;
            // Clearing pause_bool makes the next OnGUI pass draw the pause button again instead of
            // this panel.
            this.pause_bool = false;
        }

        UnityEngine.GUI.EndGroup();
    }

    public virtual void PopUp()
    {
        // The background starts at 640 - 314 = 326 and 400 - 208 = 192. The title label's y is 400
        // - 416 + 100 = 84, which places it above the panel.
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(this.Swidth / 2 - 314, this.Sheight / 2 - 208, 628, 416), this.popUp_bg);
        UnityEngine.GUI.Label(new UnityEngine.Rect(this.Swidth / 2 - 270, this.Sheight / 2 - 416 + 100, 541, 99), string.Empty, this.gui.GetStyle("GameOver_Text"));
        // The group uses the same rect as the background, so the button and label coordinates
        // below are relative to the panel.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(this.Swidth / 2 - 314, this.Sheight / 2 - 208, 628, 416));
        if(UnityEngine.GUI.Button(new UnityEngine.Rect(354, 281, 91, 90), string.Empty, this.gui.GetStyle("Retry")))
        {
            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                this.audio.Play();
            }

            UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevelName);
        }

        if(UnityEngine.GUI.Button(new UnityEngine.Rect(183, 281, 91, 90), string.Empty, this.gui.GetStyle("Home")))
        {
            if(UnityEngine.PlayerPrefs.GetInt("SoundFx", 1) == 1)
            {
                this.audio.Play();
            }

            // This Home button loads the scene named Main, while the pause panel's Home loads
            // build index 0.
            UnityEngine.Application.LoadLevel("Main");
        }

        // OnGUI raises the saved high score before calling PopUp, so a new best already appears
        // here equal to Score.
        UnityEngine.GUI.Label(new UnityEngine.Rect(0, 178, 628, 60), RuntimeServices.op_Addition("HighScore: ", UnityEngine.PlayerPrefs.GetInt("HighScore", 0)), this.gui.GetStyle("HighScore_Text"));
        UnityEngine.GUI.Label(new UnityEngine.Rect(0, 128, 628, 40), RuntimeServices.op_Addition("Score: ", this.score_), this.gui.GetStyle("Score_Text"));
        UnityEngine.GUI.EndGroup();
    }

    public static void AutoResize(int screenWidth, int screenHeight)
    {
        // parseFloat makes the division non-integer. On a 1920x1080 screen the ratios are 1.5 and
        // 1.35, so the layout stretches unevenly to fill the screen.
        UnityEngine.Vector2 resizeRatio = new UnityEngine.Vector2(UnityEngine.Screen.width / UnityBuiltins.parseFloat(screenWidth), UnityEngine.Screen.height / UnityBuiltins.parseFloat(screenHeight));
        UnityEngine.GUI.matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(resizeRatio.x, resizeRatio.y, 1f));
    }

}
