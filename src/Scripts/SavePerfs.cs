/*
 * Stores the music, sound effect and vibration options in Unity PlayerPrefs and records whether
 * the tutorial has been finished. Load copies a stored option only when it is 0 or 1, so any other
 * stored value leaves the staticStatus value unchanged. For the tutorial only the presence of the
 * key matters, and its presence turns offerTutorial off.
 */
using UnityEngine;

public class SavePerfs {
    //declaring my title of singleton
    public static readonly SavePerfs SP = new SavePerfs();
    public static bool offerTutorial = true;

    public void Load()
    {
        int tempResult;
        if (PlayerPrefs.HasKey("Music"))//music
        {
            tempResult = PlayerPrefs.GetInt("Music");
            if (tempResult == 0 || tempResult == 1)
            {
                staticStatus.music = tempResult;
            }
        }
        if (PlayerPrefs.HasKey("FX"))//FX
        {
            tempResult = PlayerPrefs.GetInt("FX");
            if (tempResult == 0 || tempResult == 1)
            {
                staticStatus.soundfx = tempResult;
            }
        }
        if (PlayerPrefs.HasKey("Vibrate"))//vibrate
        {
            tempResult = PlayerPrefs.GetInt("Vibrate");
            if (tempResult == 0 || tempResult == 1)
            {
                staticStatus.vibrate = tempResult;
            }
        }
        if (PlayerPrefs.HasKey("Tutorial"))
        {
            offerTutorial = false;
        }
        

    }
    public void OptionsSave()
    {
        PlayerPrefs.SetInt("Music", staticStatus.music);
        PlayerPrefs.SetInt("FX", staticStatus.soundfx);
        PlayerPrefs.SetInt("Vibrate", staticStatus.vibrate);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Sets the key without calling PlayerPrefs.Save, so it is written by the next save, such as
    /// the one in OptionsSave.
    /// </summary>
    public void tutorialCompleted()
    {
        if (!PlayerPrefs.HasKey("Tutorial"))
        {
            PlayerPrefs.SetInt("Tutorial", 0);
        }
    }
}
