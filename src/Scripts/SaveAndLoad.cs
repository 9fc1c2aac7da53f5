/*
 * Saves and loads three kinds of BinaryFormatter files under MelvotroInternal.internalPathName:
 * unlocked abilities with hardcore mode, talent levels with experience and high scores, and a run
 * in progress, which has a separate file for expert play. Each save copies static game state into
 * one of the serializable classes and writes it, and each load reads through SaveDataBinder and
 * copies the fields back. Load fills the main menu from the unlock and run files without consuming
 * them, while LoadGameState and LoadGameStateExpert delete the run file after reading and clear
 * saveGame, which SaveMyTalents checks before adding the current score.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

/// <summary>
/// Written by SaveUnlocks; the One, Two and Three flags hold Abilities.visionActive, earthActive
/// and teleportActive.
/// </summary>
[Serializable]
class ActiveAbilities
{
	public bool activeAbilityOneUnlocked;
	public bool activeAbilityTwoUnlocked;
	public bool activeAbilityThreeUnlocked;
    public bool hardCoreMode;
}

[Serializable]
class SavedTalents
{
    public int CD;
    public int Luck;
    public int Speed;
    public int xp;
    public int talents;
    public int cicadaLevel;
    /// <summary>
    /// LoadMyTalents handles a null here by building an empty checkScore.
    /// </summary>
    public int[] highScore;
}

/// <summary>
/// One run in progress, written by SaveLevel to the normal or expert file and read back by
/// LoadFile, LoadGameState and LoadGameStateExpert.
/// </summary>
[Serializable]
class SavedGameState
{
    public int currentLevel;
    public int currentLives;
    public int currentScore;
    public int visionCurrent;
    public int shockCurrent;
    public int teleCurrent;
    public bool visionCD;
    public bool shockCD;
    public bool teleCD;
    public bool tutorialMode;
    public int tutorialSeq;
}

/// <summary>
/// Resolves the type names in a stream only to the three save classes and int[], the array type of
/// SavedTalents.highScore. Any other name throws, so Deserialize fails instead of creating that
/// type. The assembly name is not checked.
/// </summary>
sealed class SaveDataBinder : SerializationBinder
{
    public override Type BindToType(string assemblyName, string typeName)
    {
        if (typeName == typeof(ActiveAbilities).FullName) return typeof(ActiveAbilities);
        if (typeName == typeof(SavedTalents).FullName) return typeof(SavedTalents);
        if (typeName == typeof(SavedGameState).FullName) return typeof(SavedGameState);
        if (typeName == typeof(int[]).FullName) return typeof(int[]);
        throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}



public class SaveAndLoad
{

    public static SaveAndLoad progress;
    /// <summary>
    /// Cleared after a run file is loaded; while it is false, SaveMyTalents adds staticStatus.score
    /// to the high scores before saving.
    /// </summary>
    public static bool saveGame;

    /// <summary>
    /// The names start with '/' because they are appended directly to
    /// MelvotroInternal.internalPathName.
    /// </summary>
    static string unlocksFileName = "/Info.dat";
    static string saveFileName = "/SaveGame.dat";
    static string expertSaveFileName = "/SaveGameExpert.dat";
    static string talentsFileName = "/Talents.dat";

    public static void SaveUnlocks()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(MelvotroInternal.internalPathName + unlocksFileName);
        ActiveAbilities data = new ActiveAbilities();
        data.activeAbilityOneUnlocked = Abilities.visionActive;
        data.activeAbilityTwoUnlocked = Abilities.earthActive;
        data.activeAbilityThreeUnlocked = Abilities.teleportActive;
        data.hardCoreMode = Abilities.hardcoreActive;
        // This is the same unlock call that Load makes after reading these flags back.
        AbilityTempSystem.ATS.unlock();
        bf.Serialize(file, data);
        file.Close();
    }
        
    public static void SaveMyTalents()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(MelvotroInternal.internalPathName + talentsFileName);
        SavedTalents data = new SavedTalents();
        if (!saveGame)
        {
            checkScore._cs.addScore(staticStatus.score);
        }
        data.CD = PointsSystem.getCD();
        data.Luck = PointsSystem.getLuck();
        data.Speed = PointsSystem.getMove();
        data.talents = Abilities.getTalents();
        data.xp = Abilities.getExp();
        data.cicadaLevel = Abilities.getCicadaLevel();
        data.highScore = checkScore._cs.getScoreArray();
        bf.Serialize(file, data);
        file.Close();
    }

    /// <summary>
    /// Without a talents file, only an empty checkScore is made, and levels, experience and talents
    /// keep their current values.
    /// </summary>
    public static void LoadMyTalents()
    {
        if (File.Exists(MelvotroInternal.internalPathName + talentsFileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(MelvotroInternal.internalPathName + talentsFileName, FileMode.Open);
            SavedTalents data = (SavedTalents)bf.Deserialize(file);
            file.Close();

            // In hardcore mode the saved values are ignored: every skill is set to the level cap
            // of 10, and setCicadaLevel gets 40 with no experience or talents.
            if (!Abilities.hardcoreActive)
            {
                PointsSystem.setCD(data.CD);
                PointsSystem.setLuck(data.Luck);
                PointsSystem.setMove(data.Speed);
                Abilities.setCicadaLevel(data.cicadaLevel, data.xp, data.talents);
            }
            else if (Abilities.hardcoreActive)
            {
                PointsSystem.setCD(10);
                PointsSystem.setLuck(10);
                PointsSystem.setMove(10);
                Abilities.setCicadaLevel(40, 0, 0);
            }


            checkScore cs;
            if (data.highScore != null)
            {
                cs = new checkScore(data.highScore);
            }
            else if (data.highScore == null)
            {
                cs = new checkScore();
            }
        }
        else
        {
            checkScore cs = new checkScore();
        }
    }

	public static void SaveLevel()
	{
        // Abilities.hardisinuse selects the expert file, so normal and expert runs keep separate
        // saves.
        string tempFileName = saveFileName;
        if (Abilities.hardisinuse)
        {
            tempFileName = expertSaveFileName;
        }
		BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(MelvotroInternal.internalPathName + tempFileName);
        SavedGameState data = new SavedGameState();

        // During the tutorial, wave and lives come from the values stored in AbilityTempSystem
        // rather than from staticStatus; LoadGameState hands them back through setTempWL.
        if (!TutorialMode.tutorialmode)
        {
            data.currentLevel = staticStatus.wave;
            data.currentLives = staticStatus.lives;
        }
        else if (TutorialMode.tutorialmode)
        {
            data.currentLevel = AbilityTempSystem.ATS.getTempWave();
            data.currentLives = AbilityTempSystem.ATS.getTempLives();
        }

        data.currentScore = staticStatus.score;
        data.visionCurrent = Abilities.vision_current;
        data.shockCurrent = Abilities.ultrasonic_Shot_current;
        data.teleCurrent = Abilities.burrow_current;
        data.visionCD = Abilities.visionOnCD;
        data.shockCD = Abilities.shockOnCD;
        data.teleCD = Abilities.teleportOnCD;
        data.tutorialMode = TutorialMode.tutorialmode;
        data.tutorialSeq = TutorialMode.tutorialSeq;
        bf.Serialize(file, data);
        file.Close();
	}

    /// <summary>
    /// Restores the unlock flags when the info file exists, then refreshes both continue buttons
    /// whatever the result.
    /// </summary>
    public static void Load()
    {
        if (File.Exists(MelvotroInternal.internalPathName + unlocksFileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(MelvotroInternal.internalPathName + unlocksFileName, FileMode.Open);
            ActiveAbilities data = (ActiveAbilities)bf.Deserialize(file);
            file.Close();

            Abilities.visionActive = data.activeAbilityOneUnlocked;
            Abilities.earthActive = data.activeAbilityTwoUnlocked;
            Abilities.teleportActive = data.activeAbilityThreeUnlocked;
            Abilities.hardcoreActive = data.hardCoreMode;
            AbilityTempSystem.ATS.unlock();
        }
        else if (!File.Exists(MelvotroInternal.internalPathName + unlocksFileName))
        {
            //what wll happen if there is no info file? nothing
        }
        LoadFile(saveFileName,mainmenuRef.sNormalWaveContinue,mainmenuRef.sContinueGame);
        LoadFile(expertSaveFileName, mainmenuRef.sExperWaveContinue, mainmenuRef.sContinueExpert);

    }

    /// <summary>
    /// Only touches the menu when the file exists: it disables talent reset, shows cont and labels
    /// text, and it leaves the file in place for LoadGameState. Example: a tutorial save with
    /// tutorialSeq 2 shows "Quake Tutorial", while a tutorialSeq outside 1 to 3 keeps "WAVE n".
    /// </summary>
    static void LoadFile(string tempFileName, UnityEngine.UI.Text text, GameObject cont)
    {        
        if (File.Exists(MelvotroInternal.internalPathName + tempFileName))
        {
            mainmenuRef.sResetTalents.interactable=false;
            cont.SetActive(true);

            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(MelvotroInternal.internalPathName + tempFileName, FileMode.Open);
            SavedGameState data = (SavedGameState)bf.Deserialize(file);
            text.text = "WAVE " + data.currentLevel;

            if (data.tutorialMode)
            {
                switch (data.tutorialSeq)
                {
                    case 1:
                        text.text = "Vision Tutorial";
                        break;
                    case 2:
                        text.text = "Quake Tutorial";
                        break;
                    case 3:
                        text.text = "Teleport Tutorial";
                        break;

                    default:
                        break;
                }
            }    
            file.Close();

        }
    }
    

    public static void LoadGameState()
    {
        if (File.Exists(MelvotroInternal.internalPathName + saveFileName))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(MelvotroInternal.internalPathName + saveFileName, FileMode.Open);
            SavedGameState data = (SavedGameState)bf.Deserialize(file);
            file.Close();
            // Deleting right after reading means a saved run resumes once; another SaveLevel is
            // needed before it can be continued again.
            File.Delete(MelvotroInternal.internalPathName + saveFileName);
            //check the data isnt broken
            bool dataIsFine = true;
            // A run is accepted when its wave is from 0 to 50 and its lives are 0 or more. For
            // example, a stored wave of 51 restores nothing and only sets the wave to 1.
            if (data.currentLevel > 50 || data.currentLevel < 0 || data.currentLives < 0)
            {
                dataIsFine = false;
                staticStatus.wave = 1;
            }

            if (dataIsFine)
            {
                staticStatus.wave = data.currentLevel;
                staticStatus.lives = data.currentLives;
                staticStatus.score = data.currentScore;
                staticStatus.checkLevel = true;
                Abilities.vision_current = data.visionCurrent;
                Abilities.ultrasonic_Shot_current = data.shockCurrent;
                Abilities.burrow_current = data.teleCurrent;
                Abilities.visionOnCD = data.visionCD;
                Abilities.shockOnCD = data.shockCD;
                Abilities.teleportOnCD = data.teleCD;
                TutorialMode.tutorialmode = data.tutorialMode;
                TutorialMode.tutorialSeq = data.tutorialSeq;
                if (TutorialMode.tutorialmode)
                {
                    AbilityTempSystem.ATS.setTempWL(staticStatus.wave, staticStatus.lives);
                }
            }

            // Cleared whether or not the data passed the check.
            saveGame = false;
        }
    }

    public static void LoadGameStateExpert()
    {
        // Runs only in hardcore mode; outside it, an existing expert file is left in place.
        if (File.Exists(MelvotroInternal.internalPathName + expertSaveFileName) && Abilities.hardcoreActive)
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            using FileStream file = File.Open(MelvotroInternal.internalPathName + expertSaveFileName, FileMode.Open);
            SavedGameState data = (SavedGameState)bf.Deserialize(file);
            file.Close();
            File.Delete(MelvotroInternal.internalPathName + expertSaveFileName);

            // Only wave, lives and score are restored; ability values and tutorial fields stay as
            // they are.
            staticStatus.wave = data.currentLevel;
            staticStatus.lives = data.currentLives;
            staticStatus.score = data.currentScore;
            staticStatus.checkLevel = true;
            saveGame = false;
        }
    }

}
