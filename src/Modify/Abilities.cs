/*
 * Keeps the game's progression and ability state in static fields so any script can read or change
 * it, and exposes abilities and stat upgrades as delegate arrays that callers index. Each kill
 * adds wave-based experience through addExp, and a level-up adds that level's talent points.
 * Spending points calls a PointSelector, which maps the point total onto the move-speed,
 * drop-chance or cooldown tables. The activations run vision, burrow or a shock. The shock builds
 * the list of squares in line with the cicada, removes enemies standing on them, blacks those
 * squares out and, in hardcore mode, reports the count to BonusManager.
 */
using UnityEngine;

public class Abilities : MonoBehaviour
{
    /// <summary>
    /// Awake switches these on only in hardcore mode, so every slot must hold an object or the loop
    /// fails on the empty one.
    /// </summary>
    public GameObject[] hardcoreSpawns = new GameObject[20];

    
    void Awake()
    {
        // hardisinuse is static, so hcmode has to run before this component wakes for the extra
        // spawns to appear.
        if (hardisinuse)
        {
            
            foreach (GameObject g in hardcoreSpawns)
            {
                g.SetActive(true);
            }
        }
    }


	/// <summary>
	/// The index picks the ability: 0 does nothing, 1 vision, 2 burrow, 3 ultrasonic shock; each
	/// method still checks its own flag before acting.
	/// </summary>
	public static Activation[] activations ={ none, vision, burrow, ultrasonicShock};
    public delegate void Activation();
    public static bool hardisinuse = false;

    //Exps required for each level
    static int[] cicadaExpLevels = { 112,140,168,196,252,308,392,476,588,728,
                                   896,1092,1344,1624,1988,2436,2996,3640,4452,5432,
                                   6664,8120,9940,12124,14840,18116,22120,27020,33012,40320,
                                   49252,60172,73500,89768,109648,133924,163576,199808,244048,298088,};
    //Spread purposes
    static int[] cicadaPoints = { 2,2,2,2,2,2,2,2,2,3,3,3,3,3,4,4,4,4,4,5,5,5,5,5,6,6,6,6,6,7,7,7,7,7,7,9,9,9,9,9, };
    /// <summary>
    /// Only the progress inside the current level; addExp subtracts each level's requirement and
    /// carries the surplus over.
    /// </summary>
    static int cicadaExp = 0;
    static int cicadaLevel = 0;
    static int talentPoints = 0;
	/// <summary>
	/// The index picks the stat: 0 move speed, 1 luck, 2 cooldown. Each takes the total points
	/// spent on that stat, not an increment.
	/// </summary>
	public static PointSelector[] pointsSet ={pointsSetMoveSpeed, pointsSetLuck, pointsSetCoolDown};

    public delegate void PointSelector(int points);

    /// <summary>
    /// These three tables are read at index points minus one, so 1 to 10 points select entries 0 to
    /// 9.
    /// </summary>
    static int[] Arrcooldown = { 52,49,46,43,40,37,34,31,28, 14 };
    static float[] Arrmovementspeed = { 0.0275f, 0.03f, 0.0325f, 0.035f, 0.0375f, 0.04f, 0.0425f, 0.045f, 0.0475f, 0.1f };
    static float[] Arrluck = { 0.015f, 0.02f, 0.025f, 0.03f, 0.035f, 0.04f, 0.045f, 0.05f, 0.055f, 0.1f };

    /// <summary>
    /// movespeed is the live value and d_movespeed the default restored at zero points; speed
    /// percentages are measured against d_movespeed.
    /// </summary>
    public static float movespeed = 0.025f;
    static float d_movespeed = 0.025f;

    public static int rotationRate = 1;
    static int d_rotationRate = 1;

    /// <summary>
    /// vision charges this to d_visionshot (3), and BonusManager.checkColourMatch awards a colour
    /// only while it reads 1.
    /// </summary>
    public static int visionshot = 0;
    public static int d_visionshot = 3;
    
    #region activeAbility
    public static bool visionActive = false;
    public static bool earthActive = false;
    public static bool teleportActive = false;
  
    #endregion

    /// <summary>
    /// The corruptor methods keep at most one of the three Corrupted flags true at a time.
    /// </summary>
    public static bool hardcoreActive = false;
    public static bool visionCorrupted = false;
    public static bool earthCorrupted = false;
    public static bool teleCorrupted = false;


    public static bool visionOnCD = false;
    public static bool shockOnCD = false;
    public static bool teleportOnCD = false;

    //Wave based unlocks
    static int VisionUnlock = 10;
    static int ShockUnlock = 20;
    static int TeleportUnlock = 30;

    //Waves it is on until ready to use
    public static int vision_CD = 55;
    public static int burrow_CD = 55;
    public static int ultrasonic_Shot_CD = 55;

    //The current number of waves till ready
    public static int vision_current = 0;
    public static int burrow_current = 0;
    public static int ultrasonic_Shot_current = 0;

    public static bool abilityINUSE = false;

    /// <summary>
    /// Corruption is cleared only in hardcore mode, while the per-wave counters and the in-use flag
    /// are cleared on every call.
    /// </summary>
    public static void Reset()
    {
        if (hardisinuse)
        {
            earthCorrupted = false;
            visionCorrupted = false;
            teleCorrupted = false;
        }

        abilityINUSE = false;

        vision_current = 0;
        burrow_current = 0;
        ultrasonic_Shot_current = 0;
    }



    /// <summary>
    /// Example: 9 points in each stat give movespeed 0.0475 with rotation rate 2, a drop chance of
    /// 0.055 and cooldowns of 28 waves.
    /// </summary>
    public static void hcmode()
    {
        hardisinuse = true;
        pointsSetLuck(9);
        pointsSetCoolDown(9);
        pointsSetMoveSpeed(9);
  
    }

    public static void visionCorruptor()
    {
        visionCorrupted = true;
        earthCorrupted = false;
        teleCorrupted = false;
    }
    public static void earthCorruptor()
    {
        visionCorrupted = false;
        earthCorrupted = true;
        teleCorrupted = false;
    }
    public static void teleCorruptor()
    {
        visionCorrupted = false;
        earthCorrupted = false;
        teleCorrupted = true;
    }

    public static int getCicadaLevel()
    {
        return cicadaLevel;
    }

    public static int getExp()
    {
        return cicadaExp;
    }

    public static int getTalents()
    {
        return talentPoints;
    }

    /// <summary>
    /// The table holds 40 entries, so from level 40 on the requirement reads as 0.
    /// </summary>
    public static int getExpReq()
    {
        int retu = 0;
        if(getCicadaLevel()<=39)
        retu = cicadaExpLevels[getCicadaLevel()];
        return retu;
    }

    private static int getReward()
    {
        return cicadaPoints[getCicadaLevel()];
    }

    /// <summary>
    /// The table is indexed by wave, not level: wave 1 gives 112 / 28 = 4 XP per kill and wave 10
    /// gives 728 / 28 = 26. From wave 41 or level 40 on, a kill gives 0.
    /// </summary>
    public static int getXpPerKill()
    {
        int xpPerKill = 0;
        if (staticStatus.wave < 41 && cicadaLevel < 40)
        {
            xpPerKill = cicadaExpLevels[staticStatus.wave - 1] / 28;
        }
        return xpPerKill;
    }

    //Checks to see if a level has been passed yet, and then resets if true
    public static void addExp()
    {
        cicadaExp += getXpPerKill();

        if (getCicadaLevel() <= 39 && cicadaExp >= cicadaExpLevels[getCicadaLevel()])
        {
            cicadaExp -= cicadaExpLevels[getCicadaLevel()];
            addTalents();
            IncreaseCicadaLevel();
        }
    }
    private static void addTalents()
    {
        talentPoints += cicadaPoints[getCicadaLevel()];
    }
    public static void deductTalents(int deduction)
    {
        talentPoints -= deduction;
    }
    public static void incTalents(int inc)
    {
        talentPoints += inc;
    }

    //Sets cicada Level
    public static void setCicadaLevel(int level, int xp, int tp)
    {
        cicadaLevel = level;
        cicadaExp = xp;
        talentPoints = tp;
    }

    private static void IncreaseCicadaLevel()
    {
        cicadaLevel++;
    }

    public static float getArrLuck(int i)
    {
        // Returns a percentage for display: 0.015 becomes 1.5.
        return Arrluck[i] * 100;
    }

    public static float getCurrentSpeed()
    {
        return percentify(d_movespeed, movespeed);
    }

    /// <summary>
    /// Gives current as a percentage of start: 100 / 0.025 = 4000, times 0.03 gives 120.
    /// </summary>
    private static float percentify(float start, float current)
    {
        start = 100f/start;
        start = (current * start);
        return start;
    }

    public static float getArrMoveSpeed(int i)
    {
        return percentify(d_movespeed, Arrmovementspeed[i]);
    }

    public static int getArrCooldown(int i)
    {
        return Arrcooldown[i];
    }

    public static void pointsSetMoveSpeed(int points)
    {
        // Zero points restore both defaults. Points 6 to 10 raise the rotation rate to 2, and
        // fewer points keep the default of 1.
        if ((points - 1) < 0)
        {
            rotationRate = d_rotationRate;
            movespeed = d_movespeed;
        }
        else if ((points - 1) <= 10)
        {
            if ((points - 1) == 10) { rotationRate = 3; }
            else if ((points - 1) > 4) { rotationRate = 2; }
            else { rotationRate = d_rotationRate; }
            movespeed = Arrmovementspeed[(points - 1)]; 
        }
    }

    public static void pointsSetLuck(int points)
    {
        // Writes straight into Enemy's static drop chance; zero points restore Enemy's own
        // default.
        if ((points - 1) < 0)
        {
            Enemy.dropchance = Enemy.d_dropchance;
        }
        else if ((points - 1) >= 0)
        {
            Enemy.dropchance = (Arrluck[(points - 1)]);
        }
    }

    public static void pointsSetCoolDown(int points)
    {
        // All three abilities share one cooldown: 0 points give 55 waves, 1 point 52, and 10
        // points 14.
        if ((points - 1) < 0)
        {
            burrow_CD = 55;
            vision_CD = 55;
            ultrasonic_Shot_CD = 55;
        }
        else if ((points - 1) >= 0)
        {
            burrow_CD = Arrcooldown[(points - 1)];
            vision_CD = Arrcooldown[(points - 1)];
            ultrasonic_Shot_CD = Arrcooldown[(points - 1)];
        }
    }
    public static void defaultSpeed()
    {
    }
    public static void defaultRotation()
    {
    }

    public static int getUnlockVision()
    {
        return VisionUnlock;
    }

    public static int getUnlockShock()
    {
        return ShockUnlock;
    }
    public static int getUnlockTeleport()
    {
        return TeleportUnlock;
    }

    /// <summary>
    /// True when any of the three ability flags is set.
    /// </summary>
    public static bool isAbilityActive()
    {
        bool retu = false;
        if(visionActive){retu = true;}
        else if (earthActive) { retu = true; }
        else if (teleportActive) { retu = true; }
        return retu;
    }

    void OnApplicationFocus(bool focusStatus)
    {
        // Pauses on regained focus only in scene 1, while enemies remain and the game isn't
        // already paused.
        if (focusStatus && !staticStatus.ispaused() && Application.loadedLevel == 1 && staticStatus.remaining > 0) { staticStatus.pauseGame(); }
    }

    private static void none(){}

    /// <summary>
    /// Acts only while visionActive is set. It loads three shots, turns on both particle objects,
    /// drops the main light's shadows and switches the camera to grayscale before firing.
    /// </summary>
    private static void vision()
    {
        if (visionActive)
        {
            
            abilityINUSE = true;
            GameTime.haltEnemies(false);
            
            visionshot = d_visionshot;
            
            mainCamLaser.spartical.SetActive(true);
            mainCamLaser.spartical2.SetActive(true);
            mainCamLaser.smainLight.GetComponent<Light>().shadows = LightShadows.None;
            mainCamLaser.cammy.GetComponent<GrayscaleEffect>().enabled = true;
            staticStatus.fireweapon();
        }
    }

    private static void burrow()
    {
        // Gated on teleportActive. It halts enemies and has every floor tile mark itself as a
        // travel spot; unburrow reverses this tile by tile.
        if (teleportActive)
        {
            abilityINUSE = true;
            mainCamLaser.allowedToTeleport = true;
            GameTime.haltEnemies(true);
            GameObject[] tiles = GameObject.FindGameObjectsWithTag("floorTile");
            foreach (GameObject tile in tiles)
            {
                tile.GetComponent<touch>().travelSpots();
            }
        }
    }
    public static void unburrow()
    {
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("floorTile");
        foreach (GameObject tile in tiles)
        {
            tile.GetComponent<touch>().untravel();
        }
    }
    private static void ultrasonicShock()
    {
        // A corrupted shock runs even without earthActive. It plays sound 19 instead of 18 and
        // skips removing enemies, but still blacks out the squares.
        if (earthActive || earthCorrupted)
        {
            if (!earthCorrupted)
            { soundFXManager._soundFXManger.playSound(18); }
            else if (earthCorrupted)
            {
                soundFXManager._soundFXManger.playSound(19);
            }
            abilityINUSE = true;
            GameTime.haltEnemies(3f);
            
            mainCamLaser.cammy.GetComponent<mainCamLaser>().EarthQuake();

            int[] existSquares = new int[16];
            for (int i = 0; i < 16; i++) { existSquares[i] = -1; }
            int cicaPos = (mainCamLaser.sCic.GetComponent<cicada>().returnPos());
            existSquares = fillShockArray(cicaPos);
            if (!earthCorrupted)
            {
                enemyJump(existSquares);
            }
            blackoutSquares(existSquares);
        }
    }

    /// <summary>
    /// Walks outward from pos in four directions: -8 while above 0, -1 down to the first square of
    /// the explodeX block, +8 up to 64, and +1 up to 8 * explodeX. Example: pos 20 with explodeX 3
    /// gives 12, 4, then 19, 18, 17, then 28, 36, 44, 52, 60, then 21 to 24, which is 14 entries.
    /// Unused slots stay 0.
    /// </summary>
    static int[] fillShockArray(int pos)
    {
        //Gives all the indexs for 4 cardinal points
        int[] order = new int[16];
        int count = 0;

        int explodeX = (mainCamLaser.sCic.GetComponent<cicada>().explodeX());

        int downway = pos - 8;
        int leftway = pos - 1;
        int rightway = pos + 8;
        int upway = pos + 1;

        while (downway > 0)
        {
            order[count] = (downway);
            downway -= 8;
            count++;
        }
        while (leftway >= (8 * explodeX) - 7)
        {
            order[count] = (leftway);
            leftway -= 1;
            count++;
        }
        while (rightway <= 64)
        {
            order[count] = (rightway);
            rightway += 8;
            count++;
        }
        while (upway <= (8 * explodeX))
        {
            order[count] = (upway);
            upway += 1;
            count++;


        }
        return order;
    }

    /// <summary>
    /// Each listed square is sent to every floor tile, which decides from the value whether it is
    /// the square meant; a -1 entry stops the loop.
    /// </summary>
    static void blackoutSquares(int[] sendBlack)
    {
        GameObject[] tiles = GameObject.FindGameObjectsWithTag("floorTile");
        for (int i = 0; i < 16; i++)
        {
            if (sendBlack[i] == -1)
            {
                i = 16;
            }
            foreach (GameObject tile in tiles)
            {
                tile.GetComponent<touch>().callmeBlack(sendBlack[i]);
            }
        }
    }
    /// <summary>
    /// Collects every live enemy standing on a listed square and kills it with the jump flag. In
    /// hardcore mode the count feeds the Richter/Magnitude records.
    /// </summary>
    static void enemyJump(int[] enemyJumps)
    {
        GameObject[] jumpingEnemys = new GameObject[16];

        int jumpingEnemiesCount = 0;

        int countEnemies = EnemyController.EC.Enemies.Length;

        for (int i = 0; i < countEnemies; i++)
        {
            for (int j = 0; j < enemyJumps.Length; j++)
            {
                if (EnemyController.EC.Enemies[i] != null &&
                    EnemyController.EC.Enemies[i].GetComponent<Enemy>().aliveStanding() == enemyJumps[j])
                {
                    // An enemy is added once for each entry equal to its square.
                    jumpingEnemys[jumpingEnemiesCount] = (EnemyController.EC.Enemies[i]);

                    jumpingEnemiesCount++;
                }
            }
        }

        for (int i = 0; i < jumpingEnemiesCount; i++)
        {
            GameObject jumper = jumpingEnemys[i];
            jumper.GetComponent<Enemy>().killThis(true);

        }
        //After all the items are jumped, set to assigning if the hardcore run is on
        if (Abilities.hardisinuse)
        {
            BonusManager._BM.EarthBonus(jumpingEnemiesCount);
        }
    }
    public static int intPassive
    { get; set; }
    public static int intActive
    { get; set; }
}
