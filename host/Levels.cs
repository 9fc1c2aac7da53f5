// The levels of Biolith, built in plain code in the place of Unity's scenes: only the objects and
// field values that the game's scripts read. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Build(level) picks Menu, Board or Completion, which create that level's GameObjects and wire
/// them by direct assignment or, for non-public fields, by Set's reflection. Panels and WhenShown
/// are refilled on each build and read by Program's show hook.
/// </summary>
static class Levels
{
    /// <summary>
    /// Index order is the colour number: EnemyMats follows it, so EnemyMats[i] is named "enemy " +
    /// ColourNames[i], and TutorialLayout's colour numbers run 0 to 5 over these same six entries.
    /// </summary>
    public static readonly string[] ColourNames = { "blue", "black", "green", "grey", "red", "yellow" };
    /// <summary>
    /// Position is the index into soundFXManager.audioDictionary, so entry i becomes the source
    /// named "FX" + i + " " + name; the 25 entries run 0 to 24, and inserting or reordering one
    /// shifts every later sound.
    /// </summary>
    static readonly string[] SoundNames = { "ability ready", "ability used", "ability unlocked", "hit", "cicada walk", "impact",
        "enemies step", "level up", "death music", "laser", "dud", "life dropped", "life collected", "fx13", "talent click", "fx15",
        "tile chosen", "wave complete", "quake", "corrupted quake", "fx20", "expert wave complete", "shield hit", "teleport", "corrupted teleport" };

    // Materials are assets: what the scripts change on them lasts from one level to the next, as in Unity.
    static readonly Material[] EnemyMats = ColourNames.Select(c => new Material { name = "enemy " + c }).ToArray();
    /// <summary>
    /// Made once for the process and handed to LevelMaterialController and GameTime on every build
    /// of level 1, so each rebuild gets the same instances.
    /// </summary>
    static readonly Material BoardMat = new Material { name = "board" }, Vines = new Material { name = "vines" };
    /// <summary>
    /// LaserMats[0] goes to Laser1 and LaserMats[1] to Laser2.
    /// </summary>
    static readonly Material[] LaserMats = { new Material { name = "laser 1" }, new Material { name = "laser 2" } };

    /// <summary>The panels whose showing and hiding a player notices.</summary>
    public static readonly HashSet<GameObject> Panels = new HashSet<GameObject>();
    /// <summary>What a panel calls each time it is shown.</summary>
    public static readonly Dictionary<GameObject, UnityAction> WhenShown = new Dictionary<GameObject, UnityAction>();

    // The board: tile n lies in grid row (n-1)/8+1 and column (n-1)%8+1; +1 is towards -Z, +8 towards +X;
    // the cicada starts at (0.6, 0.6) on tile 29.
    public static float TileX(int n) => 0.6f + ((n - 1) / 8 - 3) * 1.5f;
    /// <summary>
    /// TileX depends only on the row and TileZ only on the column, one step being 1.5 units: tile 1
    /// lies at (0.6 − 3×1.5, 0.6 + 4×1.5) = (−3.9, 6.6) and tile 64 at (6.6, −3.9).
    /// </summary>
    public static float TileZ(int n) => 0.6f - ((n - 1) % 8 - 4) * 1.5f;
    /// <summary>
    /// Inverts TileX and TileZ by rounding to the nearest grid step: (0.6, 0.6) gives (0+3)×8 + 5 −
    /// 0 = 29, and (6.6, −3.9) gives (4+3)×8 + 5 + 3 = 64. Nothing is clamped, so a point off the
    /// board yields a number outside 1–64 or one in a neighbouring row, e.g. (0.6, −5.4) gives 33.
    /// </summary>
    public static int TileAt(Vector3 p) => ((int)Math.Round((p.x - 0.6f) / 1.5f) + 3) * 8 + 5 - (int)Math.Round((p.z - 0.6f) / 1.5f);
    /// <summary>
    /// Yields, in ascending order, the tiles on the border of the square spanning rows and columns
    /// from..to: Ring(1, 8) is the 28 outer tiles (64 − 36) and Ring(2, 7) the 20 tiles just inside
    /// them (36 − 16).
    /// </summary>
    static IEnumerable<int> Ring(int from, int to) =>
        Enumerable.Range(1, 64).Where(n => { int r = (n - 1) / 8 + 1, c = (n - 1) % 8 + 1; return (r == from || r == to || c == from || c == to) && r >= from && r <= to && c >= from && c <= to; });

    /// <summary>
    /// Panels and WhenShown are emptied first, so objects of the level being left are no longer
    /// reported or called back.
    /// </summary>
    public static void Build(int level)
    {
        Panels.Clear();
        WhenShown.Clear();
        // Any level other than 0 and 1, negatives included, builds a completion screen.
        if (level == 0) Menu();
        else if (level == 1) Board();
        else Completion(level);
    }

    /// <summary>
    /// Parenting comes before localPosition, so x, y, z are relative to the parent, or world
    /// coordinates for a root; activation is set last, before the caller adds its components.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        if (tag != null) g.tag = tag;
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }
    /// <summary>
    /// Unlike Obj, defaults to hidden, and registers the object so that Program prints each time it
    /// is shown or hidden outside a build.
    /// </summary>
    static GameObject Panel(string name, Transform parent = null, bool active = false)
    {
        var g = Obj(name, parent, active: active);
        Panels.Add(g);
        return g;
    }
    /// <summary>
    /// Get and Set reach public and non-public instance fields by name; a name the runtime type
    /// lacks makes GetField return null and the call throw NullReferenceException, and Set also
    /// throws when the value does not fit the field's type.
    /// </summary>
    public static T Get<T>(object o, string field) =>
        (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
    /// <summary>
    /// Label, Img and Btn each create a child object carrying just that one UI component; Label
    /// also sets its text.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Add<Text>(Obj(name, parent, active: active));
        t.text = text;
        return t;
    }
    static Image Img(string name, Transform parent, bool active = true) => Add<Image>(Obj(name, parent, active: active));
    static Button Btn(string name, Transform parent, bool active = true) => Add<Button>(Obj(name, parent, active: active));
    // A button's onClick list, in the order that a press calls it.
    static Button Press(Button button, params UnityAction[] calls)
    {
        // Listeners are appended, so a press calls them in argument order; on the Quit button the
        // click sound starts before either quitApp runs.
        foreach (UnityAction call in calls) button.onClick.AddListener(call);
        return button;
    }
    /// <summary>
    /// A fresh material per call: the 64 tiles each get their own "tile" material, unlike the
    /// shared static materials above.
    /// </summary>
    static Material Mat(string name) => new Material { name = name };
    /// <summary>
    /// Names count from 0, e.g. Sprites("wave picture", 6) gives "wave picture 0" to "wave picture
    /// 5".
    /// </summary>
    static Sprite[] Sprites(string name, int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = name + " " + i }).ToArray();
    static ParticleSystem Particles(string name, Transform parent) => Add<ParticleSystem>(Obj(name, parent));
    /// <summary>
    /// Names count from 1 (SpeedSeg1 to SpeedSeg10); with enabled false the objects stay active but
    /// their Image components are off.
    /// </summary>
    static Image[] Images(string name, Transform parent, int n, bool enabled)
    {
        return Enumerable.Range(1, n).Select(i => { var im = Img(name + i, parent); im.enabled = enabled; return im; }).ToArray();
    }

    // Level 0: the main menu, with the music and the sound effects that are kept across levels.
    static void Menu()
    {
        // One object carries the music AudioSource, timeDialation and MusicSelector together,
        // tagged "musicControl".
        var music = Obj("Music", tag: "musicControl");
        var source = Add<AudioSource>(music);
        // A separate clip that only shares its name with selector.music[0].
        source.clip = new AudioClip { name = "music 0" };
        Add<timeDialation>(music);
        var selector = Add<MusicSelector>(music);
        selector.music = Enumerable.Range(0, 6).Select(i => new AudioClip { name = "music " + i }).ToArray();
        selector.normal = new AudioMixerSnapshot { name = "normal" };
        selector.fadeout = new AudioMixerSnapshot { name = "fadeout" };
        selector.MasterMusicMixer = new AudioMixer { name = "music" };

        var fx = Obj("SoundFX");
        var manager = Add<soundFXManager>(fx);
        // Entry i is the child "FX" + i + " " + SoundNames[i], so audioDictionary follows
        // SoundNames' order exactly.
        manager.audioDictionary = SoundNames.Select((s, i) => Add<AudioSource>(Obj("FX" + i + " " + s, fx.transform))).ToArray();
        manager.mainMusic = source;
        manager.soundfx = new AudioMixer { name = "fx" };
        // Each of the three objects is tagged with its own name; their Play methods become the
        // click, normal-mode and expert-mode sounds bound below.
        var sounds = new[] { "ClickSound", "NormalModeSound", "ExpertModeSound" }.Select(tag => Add<AudioSource>(Obj(tag, fx.transform, tag))).ToArray();
        UnityAction click = sounds[0].Play, normalSound = sounds[1].Play, expertSound = sounds[2].Play;

        Add<MelvotroInternal>(Obj("Internal"));
        Add<preLoadMainGame>(Obj("Preloader"));

        var menu = Obj("Menu");
        var misc = Add<miscButtonFunc>(menu);
        var main = Add<mainmenuRef>(menu);
        Press(Btn("NewGame", menu.transform), normalSound, misc.loadingScreenNewGame);
        // Continue and ContinueExpert start hidden, and each wave label is a child of its button,
        // so it is hidden along with it.
        main.continueGame = Press(Btn("Continue", menu.transform, false), normalSound, misc.loadingScreenContinue).gameObject;
        main.normalWaveContinue = Label("ContinueWave", main.continueGame.transform);
        main.continueExpert = Press(Btn("ContinueExpert", menu.transform, false), expertSound, misc.loadingScreenContinueExpert).gameObject;
        main.expertWaveContinue = Label("ContinueExpertWave", main.continueExpert.transform);
        var expert = Press(Btn("Expert", menu.transform), expertSound, misc.newHCGame);
        // While interactable is false, Program's click command refuses this button with "cannot be
        // pressed now".
        expert.interactable = false;
        main.harcoreMode = expert.gameObject;
        // Both the soundFXManager and the miscButtonFunc quitApp run on one press, in that order.
        Press(Btn("Quit", menu.transform), click, manager.quitApp, misc.quitApp);

        var loading = Panel("LoadingScreen", menu.transform);
        var pictures = Sprites("loading picture", 5);
        Add<Image>(loading).sprite = pictures[0];
        var rot = Add<LoadRot>(loading);
        // LoadRot starts disabled; its non-public pics array gets the same five sprites by
        // reflection, the first of which the Image already shows.
        rot.enabled = false;
        Set(rot, "pics", pictures);
        Add<ToolTips>(Label("Tip", loading.transform).gameObject);
        var fade = Obj("Fade", menu.transform);
        Add<Image>(fade);
        // This FadeCode gets six wave pictures of its own, separate objects from those of the
        // Board's fader.
        Set(Add<FadeCode>(fade), "pics", Sprites("wave picture", 6));
        // The same fade object is handed to LoadRot and to miscButtonFunc.
        rot.fadepan = fade;
        misc.loadingScreen = loading;
        misc.fade = fade;
        misc.tutorialQuestion = Panel("TutorialQuestion", menu.transform);
        Label("TutorialText", misc.tutorialQuestion.transform, "Would you like to play the tutorial?");
        Press(Btn("TutorialYes", misc.tutorialQuestion.transform), normalSound, misc.TutorialModeOn);
        // The No answer runs loadingScreenNewGame, the same call the NewGame button makes after
        // its sound.
        Press(Btn("TutorialNo", misc.tutorialQuestion.transform), normalSound, misc.loadingScreenNewGame);

        var options = Obj("Options", menu.transform);
        foreach (string kind in new[] { "Music", "SoundFX", "Vibrate" })
        {
            // For each setting the On object holds the Toggle and the options handler, whose
            // otherTog is the Toggle of the matching Off object.
            var on = Obj(kind + "ToggleOn", options.transform);
            var toggle = Add<Toggle>(on);
            var handler = Add<options>(on);
            handler.otherTog = Add<Toggle>(Obj(kind + "ToggleOff", options.transform));
            // Each iteration has its own change variable, so each toggle calls only the handler
            // method for its kind.
            UnityAction change = kind == "Music" ? (UnityAction)handler.music : kind == "SoundFX" ? handler.fx : handler.vibrate;
            // The toggle's new value is dropped: the handler runs on every change, whether on or
            // off.
            toggle.onValueChanged.AddListener(_ => change());
        }
        foreach (string tag in new[] { "sldMusic", "sldFXSlider", "sldVibrate" })
        {
            // Each slider is tagged with its own name, starts at 1 and calls snapit on every
            // change.
            var slider = Obj(tag, options.transform, tag);
            var bar = Add<Slider>(slider);
            bar.value = 1f;
            var snap = Add<snapthis>(slider);
            bar.onValueChanged.AddListener(_ => snap.snapit());
        }
        var back = Obj("OptionsBack", options.transform);
        // The back button has its own options component, separate from the three on the toggles.
        Press(Add<Button>(back), click, Add<options>(back).optionsBack);

        var upgrades = Panel("UpgradesScreen", menu.transform);
        misc.currentText = Label("Points", upgrades.transform);
        var rows = new List<(GameObject plus, Button minus, Text cost, Text now, Text next)>();
        // Types 1, 2 and 3 are Speed, Luck and Cooldown; each row gets ten segment images, a minus
        // button and a plus button.
        foreach (var (row, type) in new[] { ("Speed", 1), ("Luck", 2), ("Cooldown", 3) })
        {
            var segs = Images(row + "Seg", upgrades.transform, 10, false);
            var minus = Btn(row + "Minus", upgrades.transform);
            // Minus starts non-interactable; the plus and minus SkillMinus share the row's
            // segments and minus button and differ only in calling increase or reduction, each
            // followed by updateCosts and updateTechDesk.
            minus.interactable = false;
            var down = Add<SkillMinus>(minus.gameObject);
            down.type = type; down.segs = segs; down.minus = minus;
            Press(minus, down.reduction, misc.updateCosts, misc.updateTechDesk);
            var plus = Btn(row + "Plus", upgrades.transform);
            var up = Add<SkillMinus>(plus.gameObject);
            up.type = type; up.segs = segs; up.minus = minus;
            Press(plus, up.increase, misc.updateCosts, misc.updateTechDesk);
            // The tuple keeps every row's minus button, but the deconstruction below drops Speed's
            // and Luck's; only the Cooldown row's reaches misc.minus.
            rows.Add((plus.gameObject, minus, Label(row + "Cost", upgrades.transform), Label(row + "Now", upgrades.transform), Label(row + "Next", upgrades.transform)));
        }
        (misc.SpeedPlus, _, misc.Scost, misc.speedNow, misc.speedNext) = rows[0];
        (misc.LuckPlus, _, misc.Lcost, misc.luckNow, misc.luckNext) = rows[1];
        (misc.CDPlus, misc.minus, misc.Ccost, misc.cdNow, misc.cdNext) = rows[2];
        // misc.plus is the Cooldown row's plus; it starts non-interactable, with its cost label
        // hidden and the cooldown icon at half brightness.
        misc.plus = misc.CDPlus.GetComponent<Button>();
        misc.plus.interactable = false;
        misc.Ccost.enabled = false;
        misc.Cooldown = Img("CooldownIcon", upgrades.transform);
        misc.Cooldown.color = new Color(0.5f, 0.5f, 0.5f);
        main.resetTalents = Press(Btn("ResetTalents", upgrades.transform), click, misc.ResetTalentPoints, misc.updateCosts, misc.updateTechDesk);
        // Talents are saved to disk before the panel is hidden.
        Press(Btn("UpgradesBack", upgrades.transform), click, misc.SaveTalentsToDisk, () => upgrades.SetActive(false));
        // The panel is shown before setTemp and the refresh calls run.
        Press(Btn("Upgrades", menu.transform), click, () => upgrades.SetActive(true), misc.setTemp, misc.updateCosts, misc.refreshIndication, misc.unfade, misc.updateTechDesk);

        var scores = Obj("HighScores", menu.transform);
        var populate = Add<populateHiScore>(scores);
        // The four Text fields one to four are filled by reflection with labels named Scoreone to
        // Scorefour.
        foreach (string field in new[] { "one", "two", "three", "four" }) Set(populate, field, Label("Score" + field, scores.transform));
        // HighScoreButton starts hidden; its press calls populate.
        main.highScore = Press(Btn("HighScoreButton", scores.transform, false), click, populate.populate);

        var debug = Obj("Debug", menu.transform);
        var debugger = Add<debugger>(debug);
        // This is the InputField given to debugger as waveNo; Program's set command fills its
        // text, e.g. "set WaveField 5".
        debugger.waveNo = Add<InputField>(Obj("WaveField", debug.transform));
        debugger.loadingScreen = loading;
        Press(Btn("GoToWave", debug.transform), debugger.goToWave);
        Press(Btn("UnlockAll", debug.transform), debugger.UnlockAll);
        Press(Btn("DeleteAll", debug.transform), debugger.DeleteAll);
    }

    // Level 1: the board.
    static void Board()
    {
        // staticStatus gets the same shared enemy materials as LevelMaterialController.
        var status = Add<staticStatus>(Obj("Status"));
        status.enemyMats = EnemyMats;
        var levelMats = Add<LevelMaterialController>(Obj("LevelMaterials"));
        levelMats.levelChanger = BoardMat;
        levelMats.Enemy = EnemyMats;
        // Five level textures, "board 1" to "board 5"; BoardMat is the material handed to
        // LevelMaterialController as levelChanger.
        levelMats.LevelTexture = Enumerable.Range(1, 5).Select(i => new Texture2D { name = "board " + i }).ToArray();

        var gt = Add<GameTime>(Obj("GameTime")); // starts before the tutorial, which reads GameTime.gt
        var board = Obj("Board");
        var tiles = Add<gameBoardManager>(board);
        for (int n = 1; n <= 64; n++)
        {
            // Tile n sits at (TileX(n), 0, TileZ(n)), tagged floorTile; its 1.4-wide collider
            // leaves a 0.1 gap to each neighbour on the 1.5 spacing.
            var tile = Obj("Tile" + n, board.transform, "floorTile", x: TileX(n), z: TileZ(n));
            Add<BoxCollider>(tile).size = new Vector3(1.4f, 0.2f, 1.4f);
            var look = Add<MeshRenderer>(tile);
            look.sharedMaterial = Mat("tile");
            // The tile's renderer starts off.
            look.enabled = false;
            Add<ParticleSystem>(tile);
            // Each tile's touch holds its own number, while tiles.tiles counts from 0, so
            // tiles.tiles[28] is tile 29.
            Add<touch>(tile).cicadaonme = n;
            tiles.tiles[n - 1] = tile;
        }

        // The cicada starts above the centre of tile 29, where TileX(29) = TileZ(29) = 0.6.
        var cicadaObject = Obj("Cicada", tag: "cicada", x: 0.6f, y: 0.6f, z: 0.6f);
        Add<BoxCollider>(cicadaObject);
        Add<Rigidbody>(cicadaObject);
        Add<MeshRenderer>(cicadaObject);
        var shield = Obj("CicadaShield", cicadaObject.transform);
        Add<MeshRenderer>(shield).sharedMaterial = Mat("shield");
        Add<cicadaShield>(shield);
        Add<cicada>(cicadaObject).myshield = shield;

        // One enemy template is shared by every spawner, the tutorial ones included.
        var attacker = EnemyPrefab();
        Add<EnemyController>(Obj("Enemies"));
        var spawns = Obj("Spawners");
        // Spawners stand 3 units above their tile; colour −1 marks a non-tutorial spawner, and any
        // colour of 0 or more sets tutorialSpawner.
        GameObject Spawner(int n, bool active, int colour = -1)
        {
            var s = Obj("Spawner" + n, spawns.transform, active: active, x: TileX(n), y: 3, z: TileZ(n));
            var sp = Add<spawner>(s);
            sp.attacker = attacker;
            sp.colourNum = colour;
            sp.tutorialSpawner = colour >= 0;
            return s;
        }
        // The 28 outer-ring spawners start active and are also the set handed to the tutorial; the
        // 20 next-ring spawners start inactive and go to Abilities as hardcoreSpawns.
        var normal = Ring(1, 8).Select(n => Spawner(n, true)).ToArray();
        Add<TutorialMode>(Obj("Tutorial")).spawners = normal;
        Add<Abilities>(Obj("Abilities")).hardcoreSpawns = Ring(2, 7).Select(n => Spawner(n, false)).ToArray();

        // the camera starts after the spawners, when the enemies stand
        var cameraObject = Obj("Main Camera", tag: "MainCamera", y: 20);
        var camera = Add<Camera>(cameraObject);
        // Grayscale starts disabled.
        Add<GrayscaleEffect>(cameraObject).enabled = false;
        var laserCam = Add<mainCamLaser>(cameraObject);
        var screen = Add<SetScreenRes>(Obj("ScreenRes"));
        // SetScreenRes's non-public c and c2 get the main camera and a second camera on its own UI
        // Camera object.
        Set(screen, "c", camera);
        Set(screen, "c2", Add<Camera>(Obj("UI Camera")));

        var fractures = Obj("Fractures", x: 20);
        var fracture = Add<FractureController>(fractures);
        // Normal and low-quality fractures share one template; the Expert one is separate and the
        // only one carrying resTime.
        fracture.fracturePrefab = fracture.lowQualPrefab = FracturePrefab(false);
        fracture.HCfracturesRez = FracturePrefab(true);

        var lasers = new[] { 1, 2 }.Select(i =>
        {
            // Tags _laser1 and _laser2, both 1 unit above the board.
            var l = Obj("Laser" + i, tag: "_laser" + i, y: 1);
            Add<LineRenderer>(l);
            Add<MeshRenderer>(l).sharedMaterial = LaserMats[i - 1];
            Add<laser>(l);
            return l;
        }).ToArray();
        // Each laser's other is set to the remaining one.
        lasers[0].GetComponent<laser>().other = lasers[1];
        lasers[1].GetComponent<laser>().other = lasers[0];
        laserCam.laser1 = lasers[0];
        laserCam.laser2 = lasers[1];
        laserCam.oCic = cicadaObject;
        laserCam.mushLight = Obj("MushLight", tag: "mushLight");
        laserCam.mushLight2 = Obj("MushLight2", tag: "mushLight2");
        Add<SpriteRenderer>(laserCam.mushLight);
        Add<SpriteRenderer>(laserCam.mushLight2);
        laserCam.mainLight = Obj("MainLight");
        Add<Light>(laserCam.mainLight);
        // The vision particles are root objects, not children of the camera.
        laserCam.partical = Particles("VisionParticles1", null).gameObject;
        laserCam.partical2 = Particles("VisionParticles2", null).gameObject;
        laserCam.JustColours = Obj("JustColours");
        var corrupted = Obj("CorruptedEffect");
        var corruptedLook = Add<corruptedController>(corrupted);
        // corruptedController's cor1 and cor2 are set by reflection to two images under
        // CorruptedEffect.
        Set(corruptedLook, "cor1", Img("Corrupted1", corrupted.transform));
        Set(corruptedLook, "cor2", Img("Corrupted2", corrupted.transform));
        var disc = Obj("CorruptedDisc", corrupted.transform, x: -3, z: 14);
        var discSelector = Add<corruptedDiscSelector>(disc);
        discSelector.sr = Add<SpriteRenderer>(disc);
        // The disc starts showing the eye sprite, which is also stored as eye; earth and teleport
        // are the two other sprites it is given.
        discSelector.eye = discSelector.sr.sprite = new Sprite { name = "eye" };
        discSelector.earth = new Sprite { name = "earth" };
        discSelector.teleport = new Sprite { name = "teleport" };
        laserCam.CorruptedEffect = corrupted;
        var cross = Obj("Cross");
        Add<SpriteRenderer>(cross);
        Add<tutCross>(cross);
        // The cross goes through Engine.Asset, as the enemy, life and fracture templates do.
        laserCam.cross = Engine.Asset(cross);

        // the ability buttons (tapped on the screen), their cooldown bars and the cog
        var tick = Add<TickTock>(Obj("TickTock"));
        var floats = Add<floatButtonMaster>(Obj("FloatButtons"));
        (floatButton, CD, GameObject) Ability(string name, string tag, int type, float x)
        {
            // Each ability has a tapped button at z 12, its cooldown bar at z 13 in the same
            // column, a fake version at the button's spot and a picture child; CD.buttonNo equals
            // the floatButton's type.
            var b = Obj(name, tag: tag, x: x, z: 12);
            Add<BoxCollider>(b);
            var fb = Add<floatButton>(b);
            fb.type = type;
            fb.barcolor = Obj(name + "Bar", x: x, z: 13);
            Add<MeshRenderer>(fb.barcolor);
            var cd = Add<CD>(fb.barcolor);
            cd.buttonNo = type;
            fb.fakeversion = Obj(name + "Fake", x: x, z: 12);
            var pic = Obj(name + "Pic", b.transform);
            Add<MeshRenderer>(pic);
            return (fb, cd, pic);
        }
        // Vision, Quake and Teleport are types 1, 2 and 3 at x −3, 0 and 3; Program's tap hits an
        // object's x and z, so "tap Quake" taps (0, 12).
        var (eye, eyeCD, eyePic) = Ability("Vision", "triVision", 1, -3);
        var (quake, quakeCD, quakePic) = Ability("Quake", "triEarthQuake", 2, 0);
        var (tele, teleCD, telePic) = Ability("Teleport", "triBurrow", 3, 3);
        (tick.eye, tick.shock, tick.teleport) = (eye.gameObject, quake.gameObject, tele.gameObject);
        (tick.eyeCut, tick.shockCut, tick.teleportCut) = (eyeCD.gameObject, quakeCD.gameObject, teleCD.gameObject);
        (floats.eye, floats.quake, floats.teleport, floats.cEye, floats.cQuake, floats.cTeleport) = (eye, quake, tele, eyeCD, quakeCD, teleCD);
        // The cog sits in the same row at x 6.
        var cog = Obj("Cog", tag: "cog", x: 6, z: 12);
        Add<BoxCollider>(cog);
        Add<CogRotate>(cog);

        Add<TextMesh>(Obj("Lives", tag: "txtLives"));
        Add<TextMesh>(Obj("Wave", tag: "txtWave"));
        var canvas = Obj("Canvas");
        // This raycaster is also handed to the tutorial popup below.
        var raycaster = Add<GraphicRaycaster>(canvas);

        gt.ScoreUI = Label("Score", canvas.transform).gameObject;
        gt.sb = Add<Scrollbar>(Obj("LevelBar", canvas.transform));
        gt.hourImage = Img("Hourglass", canvas.transform);
        gt.hourGlassOutside = Img("HourglassFrame", canvas.transform);
        gt.tickTockCube = tick.gameObject;
        (gt.eyepic, gt.shockpic, gt.telepic) = (eyePic, quakePic, telePic);
        gt.vines = Vines;
        (gt.laser1, gt.laser2) = (lasers[0], lasers[1]);
        // Vision starts from tile 29, the cicada's starting tile.
        gt.visionStartTile = tiles.tiles[29 - 1];
        // The start and end teleport rings stand off the board at x 30 and 34, z 30.
        gt.StartRings = Gates("StartRings", 30);
        gt.EndRings = Gates("EndRings", 34);

        var pause = Panel("PauseMenu", canvas.transform);
        var pauseMisc = Add<miscButtonFunc>(pause);
        Press(Btn("Resume", pause.transform), pauseMisc.exitIngameOptions);
        Press(Btn("SaveQuit", pause.transform), pauseMisc.SaveAndQuit);
        // Leaving for the menu calls sure first, then ExitToMainQuit.
        Press(Btn("ExitMenu", pause.transform), pauseMisc.sure, pauseMisc.ExitToMainQuit);
        Press(Btn("Restart", pause.transform), pauseMisc.Restart);
        // One pause panel serves as both optionsmenu and optionsScreen.
        gt.optionsmenu = gt.optionsScreen = pause;

        // Results returns the hidden panel and hands out its miscButtonFunc, which is given the
        // ability labels, icons, locks and spinners below.
        gt.UIwaveComplete = Results("WaveComplete", canvas.transform, out var waveMisc);
        Press(Btn("Continue", gt.UIwaveComplete.transform), waveMisc.newGame);
        waveMisc.AbilityVis = Label("VisionWave", gt.UIwaveComplete.transform);
        waveMisc.AbilityShock = Label("QuakeWave", gt.UIwaveComplete.transform);
        waveMisc.AbilityTele = Label("TeleportWave", gt.UIwaveComplete.transform);
        (waveMisc.AbVisImage, waveMisc.AbShoImage, waveMisc.AbTelImage) = (Img("VisionIcon", gt.UIwaveComplete.transform), Img("QuakeIcon", gt.UIwaveComplete.transform), Img("TeleportIcon", gt.UIwaveComplete.transform));
        (waveMisc.AbLockVis, waveMisc.AbLockShock, waveMisc.AbLockTele) = (Img("VisionLock", gt.UIwaveComplete.transform), Img("QuakeLock", gt.UIwaveComplete.transform), Img("TeleportLock", gt.UIwaveComplete.transform));
        // Spinner images start as inactive objects.
        Image Spin(string name) => Img(name, gt.UIwaveComplete.transform, false);
        (waveMisc.VSpin1, waveMisc.VSpin2, waveMisc.SSpin1, waveMisc.SSpin2, waveMisc.TSpin1, waveMisc.TSpin2) = (Spin("VisionSpin1"), Spin("VisionSpin2"), Spin("QuakeSpin1"), Spin("QuakeSpin2"), Spin("TeleportSpin1"), Spin("TeleportSpin2"));
        (waveMisc.SkillSpin1, waveMisc.SkillSpin2, waveMisc.ISpin1, waveMisc.ISpin2) = (Spin("SkillSpin1"), Spin("SkillSpin2"), Spin("InfoSpin1"), Spin("InfoSpin2"));

        gt.gameOver = Results("GameOver", canvas.transform, out var overMisc);
        overMisc.currentTextGameOver = Label("GameOverTalentPoints", gt.gameOver.transform);
        // Program's show hook calls GameOverFetchPoints every time this panel is shown, even
        // during a build.
        WhenShown[gt.gameOver] = overMisc.GameOverFetchPoints;
        Press(Btn("Restart", gt.gameOver.transform), overMisc.Restart);
        Press(Btn("ExitMenu", gt.gameOver.transform), overMisc.sure, overMisc.ExitToMainQuit);
        // Five empty children, NormalOnly1 to NormalOnly5, under the game-over panel.
        gt.gameOverHC = Enumerable.Range(1, 5).Select(i => Obj("NormalOnly" + i, gt.gameOver.transform)).ToArray();
        status.endGameNum = Label("GameOverWave", gt.gameOver.transform);

        // The tutorial and Expert panels each have their own miscButtonFunc.
        gt.tutGameOver = Panel("TutorialGameOver", canvas.transform);
        Press(Btn("Retry", gt.tutGameOver.transform), Add<miscButtonFunc>(gt.tutGameOver).Retry);
        gt.tutorialComplete = Panel("TutorialComplete", canvas.transform);
        Press(Btn("TutorialContinue", gt.tutorialComplete.transform), Add<miscButtonFunc>(gt.tutorialComplete).newGame);

        gt.endgameExpertScreen = Panel("ExpertWaveComplete", canvas.transform);
        Press(Btn("ExpertContinue", gt.endgameExpertScreen.transform), Add<miscButtonFunc>(gt.endgameExpertScreen).newGame);
        status.expertEndGameNum = Label("ExpertWave", gt.endgameExpertScreen.transform);
        Add<ExpertControl>(Obj("ExpertControl")); // chooses the corruption that the bonus screen then shows
        var bonuses = Obj("Bonuses");
        var bonusManager = Add<BonusManager>(bonuses);
        // Only BonusManager's own non-public instance fields are filled: each Text becomes a label
        // of that field's name on the Expert screen, each GameObject a hidden panel of that name
        // under Bonuses; fields of other types are left as they are.
        foreach (FieldInfo f in typeof(BonusManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            if (f.FieldType == typeof(Text)) f.SetValue(bonusManager, Label(f.Name, gt.endgameExpertScreen.transform));
            else if (f.FieldType == typeof(GameObject)) f.SetValue(bonusManager, Panel(f.Name, bonuses.transform));
        Add<AccurateTime>(Obj("AccurateTime"));

        // gt.fader is the parent Fader object; the Image and FadeCode are on its FadeImage child.
        var fader = Obj("Fader", canvas.transform);
        var fadeImage = Obj("FadeImage", fader.transform);
        Add<Image>(fadeImage);
        var fadeCode = Add<FadeCode>(fadeImage);
        Set(fadeCode, "pics", Sprites("wave picture", 6));
        gt.fader = fader;

        // Made with Obj, so the popup starts active, with fill 0 and fully transparent text;
        // adding it to Panels by hand reports its later showing and hiding.
        var popup = Obj("TutorialPopup", canvas.transform);
        Add<Image>(popup).fillAmount = 0f;
        var growth = Add<UIGrowth>(popup);
        growth.tosay = Label("PopupText", popup.transform);
        growth.tosay.color = new Color(0, 0, 0, 0);
        growth.icontinue = Img("PopupContinueImage", popup.transform);
        growth.itop = Img("PopupTop", popup.transform);
        growth.icontinue.fillAmount = growth.itop.fillAmount = 0f;
        // The popup's continue button calls Shrink.
        growth.bcontinue = Press(Btn("PopupContinue", popup.transform), growth.Shrink);
        growth.gr = raycaster;
        growth.defaultPopup = new Sprite { name = "popup" };
        growth.squarePopup = new Sprite { name = "square popup" };
        Panels.Add(popup);

        var arrow = Obj("Arrow", x: -3, z: 11);
        arrow.transform.localScale = new Vector3(0, 1, 1); // hidden until ArrowControl grows it
        // ArrowControl is handed the SpriteRenderer of the ArrowSprite child.
        Add<ArrowControl>(arrow).childSR = Add<SpriteRenderer>(Obj("ArrowSprite", arrow.transform));
        var hit = Obj("HitFlash");
        Add<SpriteRenderer>(hit);
        Add<hitSprite>(hit);

        // the tutorial's enemies: GameTime shows one group for each tutorial
        gt.tutorialStart = TutorialLayout.Start.Select(t => Spawner(t.tile, false, t.colour)).ToArray();
        // Each tutorial group gets its own inactive spawners with TutorialLayout's colours, apart
        // from the ring spawners even where they share a tile, such as tile 1 in Start.
        gt.tutorialVision = TutorialLayout.Vision.Select(t => Spawner(t.tile, false, t.colour)).ToArray();
        gt.tutorialQuake = TutorialLayout.Quake.Select(t => Spawner(t.tile, false, t.colour)).ToArray();
    }

    /// <summary>
    /// Builds a hidden, registered results panel with a points label and a red and a green circle;
    /// AnimateGreen sits on the green circle and is given the red circle and the points label's
    /// RectTransform.
    /// </summary>
    static GameObject Results(string name, Transform parent, out miscButtonFunc misc)
    {
        var panel = Panel(name, parent);
        misc = Add<miscButtonFunc>(panel);
        misc.currentText = Label(name + "Points", panel.transform);
        misc.currentCircle = Img(name + "XPCircle", panel.transform);
        misc.currentGreenCircle = Img(name + "XPGreenCircle", panel.transform);
        misc.ag = Add<AnimateGreen>(misc.currentGreenCircle.gameObject);
        misc.ag.redCircle = misc.currentCircle;
        misc.ag.points = misc.currentText.rectTransform;
        return panel;
    }

    /// <summary>
    /// Builds the enemy template, with a separate life template referenced from Enemy.life, and
    /// returns the enemy's Rigidbody, the type the spawners' template field takes.
    /// </summary>
    static Rigidbody EnemyPrefab()
    {
        var life = Obj("Life", tag: "Untagged");
        life.layer = 2;
        // The life's collider is a trigger.
        Add<BoxCollider>(life).isTrigger = true;
        Add<MeshRenderer>(life);
        Add<RotateLife>(life);
        var side = Obj("LifeSide", life.transform);
        Add<MeshRenderer>(side);
        Add<sidevisible>(side);

        var enemy = Obj("Enemy", tag: "enemy");
        Add<BoxCollider>(enemy).size = new Vector3(0.7f, 1, 0.7f); // slim enough that enemies stepping side by side do not touch
        var body = Add<Rigidbody>(enemy);
        Add<MeshRenderer>(enemy);
        Add<Enemy>(enemy).life = Engine.Asset(life);
        var shield = Obj("EnemyShield", enemy.transform);
        var look = Add<MeshRenderer>(shield);
        look.sharedMaterial = Mat("enemy shield");
        // The shield's renderer starts off.
        look.enabled = false;
        Particles("ShieldBurst", shield.transform);
        Add<shields>(shield);
        Engine.Asset(enemy);
        return body;
    }

    /// <summary>
    /// false gives Fracture, true gives ExpertFracture with resTime added; both have a disabled
    /// Animator, dust particles, an inactive XP text and three pieces with two materials each.
    /// </summary>
    static GameObject FracturePrefab(bool expert)
    {
        var f = Obj(expert ? "ExpertFracture" : "Fracture");
        var enabled = Add<FractureEnabled>(f);
        Add<Animator>(f).enabled = false;
        Particles("Dust", f.transform);
        enabled.txt = Obj("XP", f.transform, active: false);
        Add<Text>(enabled.txt);
        Add<XPGetTxt>(enabled.txt);
        for (int i = 1; i <= 3; i++)
        {
            var piece = Obj("Piece" + i, f.transform);
            Add<MeshRenderer>(piece).sharedMaterials = new[] { Mat("fracture"), Mat("fracture edge") };
            Add<explode>(piece);
            Add<crumbControl>(piece);
        }
        if (expert) Add<resTime>(f);
        return Engine.Asset(f);
    }

    // The teleport rings: each falls onto a tile (its box lies on the ring's rim, beside the cicada).
    static GameObject Gates(string name, float x)
    {
        // The root sits at (x, 0, 30) and is returned and stored as gate.whole; the one ring
        // object is assigned to topring, middlering and bottomring and is the only entry in all.
        var root = Obj(name, x: x, z: 30);
        var ring = Obj(name + "Gate", root.transform, "teleGate");
        var box = Add<BoxCollider>(ring);
        box.center = new Vector3(0.6f, 0, 0);
        box.size = new Vector3(0.1f, 0.2f, 0.1f);
        var body = Add<Rigidbody>(ring);
        // Kinematic without gravity, so physics does not move the ring; only changes to its
        // transform do.
        body.isKinematic = true;
        body.useGravity = false;
        var gate = Add<Gate>(ring);
        gate.blindring1 = Particles(name + "Ring1", ring.transform).gameObject;
        gate.blindring2 = Particles(name + "Ring2", ring.transform).gameObject;
        gate.blindring3 = Particles(name + "Ring3", ring.transform).gameObject;
        gate.upstream = Particles(name + "Beam", ring.transform).gameObject;
        gate.all = new[] { ring };
        gate.topring = gate.middlering = gate.bottomring = ring;
        gate.whole = root;
        return root;
    }

    // Levels 2 and 3: normal and Expert completion.
    static void Completion(int level)
    {
        // The level number only picks the button: 2 gives FinishedNormal with FinishedNormalQuit,
        // any other FinishedExpert with FinishedExpertQuit.
        var done = Obj("Complete");
        Add<complete>(done).txt = Label("CompleteText", done.transform, "Congratulations!\nBiolith Complete!");
        Add<fetchScore>(Label("FinalScore", done.transform).gameObject);
        var fade = Obj("Fade", done.transform);
        Add<Image>(fade);
        // This screen has its own six fade pictures, and the fade object is handed to
        // miscButtonFunc as fade.
        Set(Add<FadeCode>(fade), "pics", Sprites("wave picture", 6));
        var misc = Add<miscButtonFunc>(done);
        misc.fade = fade;
        Press(Btn(level == 2 ? "FinishedNormal" : "FinishedExpert", done.transform), level == 2 ? (UnityAction)misc.FinishedNormalQuit : misc.FinishedExpertQuit);
    }
}

/// <summary>Where the tutorial's enemies stand (scene data the code names only in part).</summary>
static class TutorialLayout
{
    // First tutorial: the blue target on 21; the yellow on 38 that the code moves to (5,5) = 37 and whose kill drops
    // the life; 46 steps to 38 and then onto the cicada on 37 to show a hit; the rest far away for the timed part.
    public static readonly (int tile, int colour)[] Start =
        { (21, 0), (38, 5), (46, 2), (1, 4), (8, 2), (57, 1), (64, 3), (4, 5), (61, 4) };
    // Vision and Teleport tutorials: three enemies away from the cicada's tile.
    public static readonly (int tile, int colour)[] Vision = { (12, 4), (44, 2), (32, 5) };
    // Quake tutorial: the cicada's whole row and column.
    public static readonly (int tile, int colour)[] Quake =
        new[] { 25, 26, 27, 28, 30, 31, 32, 5, 13, 21, 37, 45, 53, 61 }.Select((t, i) => (t, i % 6)).ToArray();
}
