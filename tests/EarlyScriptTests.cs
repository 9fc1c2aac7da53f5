/*
 * Runs scripts that no level places, each on hand-built GameObjects in an empty level, and drives
 * them with Engine.Frame and Input.Tap. Each test builds only the tagged buttons, cameras and
 * components its script reads, runs frames, then checks cameras, colliders, renderers, static game
 * state or positions.
 */
using UnityEngine;
using Xunit;

/// <summary>Scripts of the earlier builds, which no level holds: each on only the objects it reads.</summary>
public class EarlyScriptTests
{
    static GameObject Make(string name, string tag = "Untagged", float x = 0, float z = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    static GameObject Button(string tag, float x) { var b = Make(tag, tag, x); b.AddComponent<BoxCollider>(); return b; }

    /// <summary>
    /// Taps at the object's x and z, then runs one frame, so scripts see the tap before the test
    /// checks its effect.
    /// </summary>
    static void Tap(GameObject g) { Input.Tap(g.transform.position.x, g.transform.position.z); Engine.Frame(); }

    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    /// <summary>
    /// xUnit makes a new instance per test, so this runs before each one. The time scale is reset
    /// because a test pauses the game.
    /// </summary>
    public EarlyScriptTests()
    {
        Engine.LoadLevel(0); // an empty level: the stand-in's objects from other tests are gone
        Time.timeScale = 1;
        Engine.Report = s => { };
    }

    [Fact]
    public void ButtonPressesSwitchesTheThreeMenuCameras()
    {
        var menu = Make("menu");
        var info = Button("btnInfoBk", 10);
        info.AddComponent<MeshCollider>().enabled = false;
        info.AddComponent<MeshRenderer>().enabled = false;
        // The blocks sit at x 29 (main) or 32 (options, upgrade), well away from the buttons at 1
        // to 10.
        foreach (string block in new[] { "optionsBlock", "mainBlock", "upgradeBlock" }) Button(block, 20 + block.Length);
        var presses = menu.AddComponent<ButtonPresses>();
        (presses.mainView, presses.Abilities, presses.Options) = (menu.AddComponent<Camera>(), Make("a").AddComponent<Camera>(), Make("o").AddComponent<Camera>());
        presses.Abilities.enabled = presses.Options.enabled = false;
        // One frame before the first tap lets ButtonPresses run once with every object in place.
        Frames(1);

        // Upgrade shows only the Abilities camera and turns off the upgrade block's collider.
        // Options and back then switch cameras, and back turns off the main block's collider.
        Tap(Button("btnUpgrade", 1));
        Assert.True(presses.Abilities.enabled && !presses.mainView.enabled && !presses.Options.enabled);
        Assert.False(GameObject.FindWithTag("upgradeBlock").GetComponent<Collider>().enabled);
        Tap(Button("btnOptions", 2));
        Assert.True(presses.Options.enabled && !presses.Abilities.enabled);
        Tap(Button("btnBack", 3));
        Assert.True(presses.mainView.enabled && !presses.Options.enabled);
        Assert.False(GameObject.FindWithTag("mainBlock").GetComponent<Collider>().enabled);
        Tap(Button("btnInfo", 4));
        Assert.True(info.GetComponent<MeshRenderer>().enabled && info.GetComponent<MeshCollider>().enabled);
        Tap(info);
        Assert.False(info.GetComponent<MeshRenderer>().enabled);
        Tap(Button("btnNewGame", 6));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void GameOverAndWaveCompleteButtonsRestartContinueAndQuit()
    {
        GameTime.soptionsmenu = Make("options");
        mainCamLaser.sCic = Make("cicada");
        mainCamLaser.sCic.AddComponent<cicada>();
        var musicObject = Make("music");
        // MusicSelector is added while its object is inactive and gets its mixer before the object
        // is activated.
        musicObject.SetActive(false);
        var music = musicObject.AddComponent<MusicSelector>();
        music.MasterMusicMixer = new UnityEngine.Audio.AudioMixer();
        musicObject.SetActive(true);
        var gui = Make("gui").AddComponent<goverGUI>();
        gui.mainView = gui.gameObject.AddComponent<Camera>();
        staticStatus.wave = 7;
        // Restart from a paused game loads level 1, resets the wave from 7 to 1 and lifts the
        // pause at normal time.
        staticStatus.pauseGame(); // the game is over
        Tap(Button("btnRestart", 1));
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, staticStatus.wave);
        Assert.False(staticStatus.ispaused());
        Assert.Equal(1f, Time.timeScale);

        var wave = Make("wave").AddComponent<wavecomplete>();
        var camera = wave.gameObject.AddComponent<Camera>();
        // With remaining at 0, Continue turns off the wave-complete camera without quitting. A
        // fresh wavecomplete then takes Save and Quit, which requests a quit.
        staticStatus.remaining = 0;
        Tap(Button("btnContinue", 2));
        Assert.False(camera.enabled);
        Assert.False(Engine.QuitRequested);
        wave = Make("wave").AddComponent<wavecomplete>();
        wave.gameObject.AddComponent<Camera>();
        Tap(Button("btnSaveandQuit", 3));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MenuControllerNoticesTheNewGameButton()
    {
        string said = "";
        Engine.Report = s => said += s;
        var controller = Make("menu").AddComponent<menuController>();
        controller.mainView = controller.gameObject.AddComponent<Camera>();
        controller.newgame = Button("newgame", 1);
        Tap(controller.newgame);
        Assert.Contains("NEw Gamew", said);
    }

    [Fact]
    public void TriangleButtonsShowCooldownsAndStartTheirAbility()
    {
        var triangles = Make("triangles").AddComponent<triangleLaser>();
        triangles.gameObject.AddComponent<Camera>();
        (triangles.vision3d, triangles.earth3d, triangles.burrow3d) = (Make("v"), Make("e"), Make("b"));
        foreach (var t in new[] { triangles.vision3d, triangles.earth3d, triangles.burrow3d }) t.AddComponent<TextMesh>();
        var tick = Make("tick").AddComponent<TickTock>();
        tick.teleport = Make("teleport");
        tick.teleport.SetActive(false);
        tick.teleport.AddComponent<floatButton>();
        GameTime.sTickTockCube = tick.gameObject;
        (Abilities.vision_current, Abilities.ultrasonic_Shot_current, Abilities.burrow_current, Abilities.burrow_CD) = (4, 2, 0, 40);
        Abilities.teleportActive = true;
        // Two frames copy the current cooldowns 4, 2 and 0 into the three TextMesh labels.
        Frames(2);
        Assert.Equal(("4", "2", "0"), (triangles.vision3d.GetComponent<TextMesh>().text, triangles.earth3d.GetComponent<TextMesh>().text, triangles.burrow3d.GetComponent<TextMesh>().text));
        // Tapping the burrow triangle while teleport is unlocked and at 0 starts the full 40
        // cooldown, and GameTime.halted() then reads 2.
        Tap(Button("triBurrow", 5));
        Assert.Equal(40, Abilities.burrow_current);
        Assert.Equal(2, GameTime.halted());
        Frames(1);
        Assert.Equal("40", triangles.burrow3d.GetComponent<TextMesh>().text);
        // Static ability and halt state is put back so later tests do not start with it.
        GameTime.continueEnemies();
        (Abilities.abilityINUSE, Abilities.teleportActive, Abilities.burrow_current, Abilities.vision_current, Abilities.ultrasonic_Shot_current) = (false, false, 0, 0, 0);
    }

    [Fact]
    public void KillZoneDestroysWhatFallsIntoIt()
    {
        var zone = Make("zone");
        zone.AddComponent<BoxCollider>().isTrigger = true;
        zone.AddComponent<killZone>();
        var falling = Make("falling");
        falling.transform.position = new Vector3(0, 3, 0);
        falling.AddComponent<BoxCollider>();
        falling.AddComponent<Rigidbody>();
        // Sixty frames let the body fall from height 3 into the trigger at the origin. The == null
        // check is true once the object is destroyed.
        Frames(60);
        Assert.True(falling == null);
    }

    [Fact]
    public void RippleMovesTheMeshAndRestoresIt()
    {
        var surface = Make("surface");
        var mesh = surface.AddComponent<MeshFilter>().mesh;
        mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) };
        var ripple = surface.AddComponent<RippleTwitter>();
        Frames(3);
        Assert.NotEqual(0f, mesh.vertices[1].z);
        // Turning off the private ripple flag by reflection makes the next frame put the vertex
        // back to z 0.
        typeof(RippleTwitter).GetField("ripple", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ripple, false);
        Frames(1);
        Assert.Equal(0f, mesh.vertices[1].z);
    }

    [Fact]
    public void SmallAnimatorsTurnAndShiftColour()
    {
        var turners = new Transform[] { Make("cog").AddComponent<CogRotate>().transform, Make("dig").AddComponent<digging>().transform,
            Make("ab").AddComponent<AbRot>().transform, Make("abrev").AddComponent<AbRotRev>().transform };
        Frames(10);
        // Any w other than 1 means the object has turned from where it started. AbRot and AbRotRev
        // turn about z in opposite directions.
        foreach (Transform t in turners) Assert.NotEqual(1f, t.rotation.w);
        Assert.True(turners[2].rotation.z * turners[3].rotation.z < 0);

        var life = Make("life");
        var look = life.AddComponent<MeshRenderer>();
        look.sharedMaterial = new Material();
        life.AddComponent<lifecolorShield>();
        Frames(2);
        // After 2 frames the colour is 5% from blue toward orange. After 20 more it is 5% from
        // orange toward blue, so the shift has turned round.
        Assert.Equal(Color.Lerp(Color.blue, new Color(1f, 0.65f, 0f), 0.05f), look.sharedMaterial.color);
        Frames(20);
        Assert.Equal(Color.Lerp(new Color(1f, 0.65f, 0f), Color.blue, 0.05f), look.sharedMaterial.color);

        var parent = Make("corpse");
        parent.AddComponent<killme>();
        mainCamLaser.sCic = Make("cicada", x: 5);
        var piece = Make("piece").AddComponent<noRigidExplode>();
        piece.parent = parent;
        // Only the first piece gets a particle hit, with the cicada at x 5. It moves to negative
        // x, and 130 frames later its parent is destroyed, while the untouched piece stays at x 0
        // and keeps its parent.
        Frames(2);
        Engine.SendToObject(piece.gameObject, "OnParticleCollision");
        var otherParent = Make("other corpse");
        otherParent.AddComponent<killme>();
        var other = Make("other piece").AddComponent<noRigidExplode>();
        other.parent = otherParent;
        Frames(10);
        Assert.True(piece.transform.position.x < 0);
        Frames(130);
        Assert.True(parent == null);
        Assert.Equal(0f, other.transform.position.x);
        Assert.False(otherParent == null);
    }
}
