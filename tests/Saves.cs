/*
 * Seeds save files by setting the game's static state and calling SaveAndLoad, as if earlier play
 * had written them. Each method first points the save path at the folder's cache directory through
 * Folder. Game and Unlocks then clear the Expert, tutorial and unlock flags they set, so the
 * calling test keeps running without them.
 */
using System.IO;
using UnityEngine;

/// <summary>Writes save files with the game's own SaveAndLoad into a data folder, as earlier play would have.</summary>
static class Saves
{
    public static string Folder(string data)
    {
        string cache = Path.Combine(data, "cache");
        Directory.CreateDirectory(cache);
        MelvotroInternal.internalPathName = cache;
        return cache;
    }

    /// <summary>
    /// points becomes the saved talent total; move, luck and cd are the saved levels, and scores go
    /// through a new checkScore before SaveMyTalents writes them.
    /// </summary>
    public static void Talents(string data, int points, int move = 0, int luck = 0, int cd = 0, params int[] scores)
    {
        Folder(data);
        Abilities.hardcoreActive = false;
        PointsSystem.setMove(move);
        PointsSystem.setLuck(luck);
        PointsSystem.setCD(cd);
        Abilities.setCicadaLevel(0, 0, points);
        var table = new checkScore();
        foreach (int score in scores) table.addScore(score);
        SaveAndLoad.saveGame = true;
        SaveAndLoad.SaveMyTalents();
    }

    public static void Game(string data, int wave, int lives = 0, int score = 0, bool expert = false, int tutorial = -1, int cooldown = 0)
    {
        // A positive cooldown puts all three abilities on cooldown with that much left; 0 leaves
        // none on cooldown.
        Abilities.vision_current = Abilities.ultrasonic_Shot_current = Abilities.burrow_current = cooldown;
        Abilities.visionOnCD = Abilities.shockOnCD = Abilities.teleportOnCD = cooldown > 0;
        Folder(data);
        Abilities.hardisinuse = expert;
        // tutorial -1 saves a normal game; 0 or more saves that tutorial step.
        TutorialMode.tutorialmode = tutorial >= 0;
        TutorialMode.tutorialSeq = tutorial;
        AbilityTempSystem.ATS.setTempWL(wave, lives);
        staticStatus.wave = wave;
        staticStatus.lives = lives;
        staticStatus.score = score;
        SaveAndLoad.SaveLevel();
        Abilities.hardisinuse = TutorialMode.tutorialmode = false;
    }

    public static void Unlocks(string data, bool vision, bool quake, bool teleport, bool expert)
    {
        Folder(data);
        (Abilities.visionActive, Abilities.earthActive, Abilities.teleportActive, Abilities.hardcoreActive) = (vision, quake, teleport, expert);
        SaveAndLoad.SaveUnlocks();
        (Abilities.visionActive, Abilities.earthActive, Abilities.teleportActive, Abilities.hardcoreActive) = (false, false, false, false);
    }
}
