// What a player sees: the `show` report.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Report
{
    static string Colour(Color c)
    {
        int i = staticStatus.colourToNo(c);
        return i < 0 ? "none" : Levels.ColourNames[i];
    }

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
        if (Application.loadedLevel == 1)
        {
            lines.Add("weapon " + Colour(staticStatus.c1) + (Abilities.visionshot > 0 ? $" (vision: any colour, {Abilities.visionshot} shots)" : ""));
            lines.Add("cicada tile " + staticStatus.currentPosition + (cicada.godmode ? " shielded" : "") + (cicada.foward ? " walking" : ""));
            var enemies = GameObject.FindGameObjectsWithTag("enemy").Select(g => g.GetComponent<Enemy>())
                .OrderBy(e => e.mypos).Select(e => $"{e.mypos} {Levels.ColourNames[Math.Max(0, e.outColor)]}{(e.activea == 1 ? "" : " down")}");
            lines.Add("enemies (tile colour): " + string.Join(", ", enemies));
            var lifeDrops = Engine.objects.Where(g => g.activeInHierarchy && g.GetComponent<RotateLife>() != null).Select(g => Levels.TileAt(g.transform.position)).ToArray();
            if (lifeDrops.Length > 0) lines.Add("life drops on tiles: " + string.Join(", ", lifeDrops));
            lines.Add("abilities: " + Ability("Vision", Abilities.visionActive, Abilities.visionCorrupted, Abilities.vision_current) + "; "
                + Ability("Quake", Abilities.earthActive, Abilities.earthCorrupted, Abilities.ultrasonic_Shot_current) + "; "
                + Ability("Teleport", Abilities.teleportActive, Abilities.teleCorrupted, Abilities.burrow_current)
                + (Abilities.abilityINUSE ? "; in use" : "") + (GameTime.enemiesHalted() ? "; enemies halted" : ""));
            if (mainCamLaser.cammy != null && mainCamLaser.cammy.GetComponent<GrayscaleEffect>().enabled) lines.Add("the screen is grey");
        }
        else lines.Add($"unlocked: vision {Abilities.visionActive}, quake {Abilities.earthActive}, teleport {Abilities.teleportActive}, expert {Abilities.hardcoreActive}");
        lines.Add($"talent points {Abilities.getTalents()}  cicada level {Abilities.getCicadaLevel()}  XP {Abilities.getExp()}/{Abilities.getExpReq()}  speed {PointsSystem.getMove()}  luck {PointsSystem.getLuck()}  cooldown {PointsSystem.getCD()}");
        lines.Add("panels shown: " + string.Join(", ", Levels.Panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
        var texts = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g =>
            new[] { g.GetComponent<Text>() is Text t && t.enabled && t.text != "" ? g.name + ": " + t.text.Replace("\n", " / ") : null,
                    g.GetComponent<TextMesh>() is TextMesh m && m.text != "" ? g.name + ": " + m.text : null }).Where(s => s != null);
        lines.Add("texts: " + string.Join(" | ", texts));
        Console.WriteLine(string.Join(Environment.NewLine, lines));
    }
}
