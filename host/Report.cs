// What a player sees: the `show` report.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gathers the running game's state into text lines and prints them all together. Tests find a line
/// by its opening words, such as "wave", "cicada", "tiles lit" or "abilities", so those openings
/// and the order of fields within a line are what they match against.
/// </summary>
static class Report
{
    static string Colour(Color c)
    {
        int i = staticStatus.colourToNo(c);
        return i < 0 ? "none" : Levels.ColourNames[i];
    }

    /// <summary>
    /// Green, blue, red and black are checked in that order, and any colour matching none of the
    /// four reads as white.
    /// </summary>
    static string TileColour(Color c) =>
        c == staticStatus.greenTile ? "green" : c == staticStatus.blueTile ? "blue" : c == Color.red ? "red" : c == Color.black ? "black" : "white";

    /// <summary>
    /// Corruption outranks being locked, which outranks a running cooldown, so a corrupted ability
    /// shows "corrupted" even while cooling down. An unlocked one at cooldown 55 shows "cooling
    /// down 55". "(button down)" is added only when an object of the ability's name has a
    /// floatButton below y -0.1.
    /// </summary>
    static string Ability(string name, bool unlocked, bool corrupted, int cooldown)
    {
        string state = corrupted ? "corrupted" : !unlocked ? "locked" : cooldown > 0 ? "cooling down " + cooldown : "ready";
        GameObject button = Program.Find(name);
        return name + " " + state + (button != null && button.GetComponent<floatButton>() is floatButton fb && fb.transform.position.y < -0.1f ? " (button down)" : "");
    }

    public static void Show()
    {
        var lines = new List<string> { "level " + Application.loadedLevel + (Time.timeScale == 0 ? " (time stopped)" : "") };
        lines.Add($"wave {staticStatus.wave}  lives {staticStatus.lives}  score {staticStatus.score}  remaining {staticStatus.remaining}  missed {staticStatus.missed}" + (Abilities.hardisinuse ? "  EXPERT" : "") + (TutorialMode.tutorialmode ? "  tutorial " + TutorialMode.tutorialSeq : ""));
        // Level 1 is the board. Every other level gets only the unlocked line of the else branch,
        // and level 0 also gets the upgrade segments below.
        if (Application.loadedLevel == 1)
        {
            lines.Add("weapon " + Colour(staticStatus.weaponColour) + (Abilities.visionshot > 0 ? $" (vision: any colour, {Abilities.visionshot} shots)" : ""));
            Quaternion q = mainCamLaser.sCic.transform.rotation;
            // Takes the yaw as 2·atan2(y, w) in degrees, rounded and folded into 0..359. C#'s %
            // keeps the sign, hence the +360 and second %. Example: a -90° turn has q.y = -0.707
            // and q.w = 0.707, so atan2 gives -45°, doubled to -90, and (-90 % 360 + 360) % 360 =
            // 270.
            int facing = ((int)Math.Round(2 * Math.Atan2(q.y, q.w) * 180 / Math.PI) % 360 + 360) % 360;
            lines.Add("cicada tile " + staticStatus.currentPosition + " facing " + facing + (cicada.godmode ? " shielded" : "") + (cicada.foward ? " walking" : ""));
            // Enemies are listed by ascending tile. A negative outColor shows as the first colour
            // name, " down" marks activea other than 1, and a child shield that is on adds its
            // colour.
            var enemies = GameObject.FindGameObjectsWithTag("enemy").Select(g => g.GetComponent<Enemy>())
                .OrderBy(e => e.mypos).Select(e => $"{e.mypos} {Levels.ColourNames[Math.Max(0, e.outColor)]}{(e.activea == 1 ? "" : " down")}"
                    + (e.GetComponentInChildren<shields>() is shields s && s.isShieldOn() ? " shield " + Colour(s.checkShieldColor()) : ""));
            lines.Add("enemies (tile colour): " + string.Join(", ", enemies));
            // A life drop is any active engine object with RotateLife, placed by its world
            // position. The line appears only when one exists, so tests treat its absence as no
            // drop.
            var lifeDrops = Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<RotateLife>() != null)
                .Select(g => Levels.TileAt(g.transform.position) + (Levels.Get<bool>(g.GetComponent<RotateLife>(), "flashing") ? " (flashing)" : "")).ToArray();
            if (lifeDrops.Length > 0) lines.Add("life drops on tiles: " + string.Join(", ", lifeDrops));
            // Quake reads the earth and ultrasonic-shot fields, and Teleport reads the teleport,
            // teleCorrupted and burrow fields, so labels differ from the fields behind them.
            lines.Add("abilities: " + Ability("Vision", Abilities.visionActive, Abilities.visionCorrupted, Abilities.vision_current) + "; "
                + Ability("Quake", Abilities.earthActive, Abilities.earthCorrupted, Abilities.ultrasonic_Shot_current) + "; "
                + Ability("Teleport", Abilities.teleportActive, Abilities.teleCorrupted, Abilities.burrow_current)
                + (Abilities.abilityINUSE ? "; in use" : "") + (GameTime.enemiesHalted() ? "; enemies halted" : ""));
            if (mainCamLaser.cammy.GetComponent<GrayscaleEffect>().enabled) lines.Add("the screen is grey");
            if (corruptedDiscSelector.CDS.gameObject.activeInHierarchy) lines.Add("corrupted disc: " + corruptedDiscSelector.CDS.sr.sprite.name);
            if (mainCamLaser.spartical.activeSelf) lines.Add("vision particles fly");
            // Only tiles with an enabled renderer are listed, in the board's tile order, each as
            // its touch.cicadaonme value and colour name.
            var lit = gameBoardManager.GBM.tiles.Where(t => t.GetComponent<MeshRenderer>().enabled).Select(t =>
                t.GetComponent<touch>().cicadaonme + " " + TileColour(t.GetComponent<MeshRenderer>().material.color));
            lines.Add("tiles lit: " + string.Join(", ", lit));
            int crosses = Engine.objects.Count(g => g.activeInHierarchy && g.GetComponent<tutCross>() != null);
            if (crosses > 0) lines.Add("X marks on the board: " + crosses);
            Transform arrow = ArrowControl._arrowControl.transform;
            // A zero x scale hides the arrow. Otherwise x picks the button: below -2 is Vision,
            // below 1 is Quake, and anything else is Teleport, so x = 0 reads Quake.
            if (arrow.localScale.x > 0) lines.Add("arrow over " + (arrow.position.x < -2 ? "Vision" : arrow.position.x < 1 ? "Quake" : "Teleport"));
            if (Program.Find("HitFlash").GetComponent<SpriteRenderer>().enabled) lines.Add("the hit flash shows");
            int corpses = Engine.objects.Count(g => g.GetComponent<FractureEnabled>() is FractureEnabled f && f.getBoard());
            AudioSource music = GameObject.FindWithTag("musicControl")?.GetComponent<AudioSource>();
            lines.Add($"hourglass {GameTime.gt.hourImage.fillAmount:0.00}  level bar {GameTime.gt.sb.size:0.00}  corpses on the board {corpses}  camera size {Program.Find("Main Camera").GetComponent<Camera>().orthographicSize} at {mainCamLaser.cammy.transform.position.x:0.0},{mainCamLaser.cammy.transform.position.z:0.0}"
                + $"  board {LevelMaterialController._levelMaterialController.levelChanger.mainTexture?.name}  music {music?.clip?.name} pitch {music?.pitch:0.00}{(music != null && music.isPlaying ? "" : " (stopped)")}");
        }
        else lines.Add($"unlocked: vision {Abilities.visionActive}, quake {Abilities.earthActive}, teleport {Abilities.teleportActive}, expert {Abilities.hardcoreActive}");
        // On level 0, each row counts its enabled Image objects named with the row plus "Seg", and
        // counts as new those whose green channel exceeds 0.5. Three lit with one bright green
        // gives "Speed 3 (1 new)".
        if (Application.loadedLevel == 0)
            lines.Add("upgrade segments lit: " + string.Join(", ", new[] { "Speed", "Luck", "Cooldown" }.Select(row =>
            {
                var lit = Engine.objects.Where(g => g.name.StartsWith(row + "Seg") && g.GetComponent<Image>().enabled).ToList();
                return row + " " + lit.Count + " (" + lit.Count(g => g.GetComponent<Image>().color.g > 0.5f) + " new)";
            })));
        lines.Add($"move speed {Abilities.movespeed}  drop chance {Enemy.dropchance * 100}%  cooldown {Abilities.vision_CD}");
        lines.Add($"talent points {Abilities.getTalents()}  cicada level {Abilities.getCicadaLevel()}  XP {Abilities.getExp()}/{Abilities.getExpReq()}  speed {PointsSystem.getMove()}  luck {PointsSystem.getLuck()}  cooldown {PointsSystem.getCD()}");
        lines.Add("panels shown: " + string.Join(", ", Levels.Panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
        var shown = Engine.objects.Where(g => g.activeInHierarchy).ToList();
        lines.Add("buttons: " + string.Join(", ", shown.Where(g => g.GetComponent<Button>() != null)
            .Select(g => g.name + (g.GetComponent<Button>().interactable && g.GetComponent<Button>().enabled ? "" : " (locked)"))));
        // Each active object gives at most one entry, checked as toggle, then slider, then input
        // field. Objects with none of these yield null and are dropped.
        lines.Add("controls: " + string.Join(", ", shown.Select(g =>
            g.GetComponent<Toggle>() is Toggle t ? g.name + " " + (t.isOn ? "on" : "off")
            : g.GetComponent<Slider>() is Slider s ? g.name + " " + s.value
            : g.GetComponent<InputField>() is InputField f ? g.name + " \"" + f.text + "\"" : null).Where(c => c != null)));
        // One object can give up to five entries: its enabled non-empty Text with line breaks
        // turned into " / " to keep the report on one line, its non-empty TextMesh, its enabled
        // Image's sprite name, a fill amount for names ending in "Circle", and the bare name for
        // names containing "Spin".
        var texts = shown.SelectMany(g =>
            new[] { g.GetComponent<Text>() is Text t && t.enabled && t.text != "" ? g.name + ": " + t.text.Replace("\n", " / ") : null,
                    g.GetComponent<TextMesh>() is TextMesh m && m.text != "" ? g.name + ": " + m.text : null,
                    g.GetComponent<Image>() is Image i && i.enabled && i.sprite != null ? g.name + ": [" + i.sprite.name + "]" : null,
                    g.name.EndsWith("Circle") ? g.name + $": fill {g.GetComponent<Image>().fillAmount:0.00}" : null,
                    g.name.Contains("Spin") ? g.name : null }).Where(s => s != null);
        lines.Add("texts and pictures: " + string.Join(" | ", texts));
        Console.WriteLine(string.Join(Environment.NewLine, lines));
    }
}
