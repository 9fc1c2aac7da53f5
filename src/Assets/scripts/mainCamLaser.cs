/*
 * Turns taps on the main camera view into game actions. A ray from the tap point picks a floor
 * tile, enemy, pause cog or ability button, and the first matching branch of one else-if chain
 * acts on it: it moves or teleports the cicada, fires one of two lasers, pauses the game, or
 * starts an ability. Start copies inspector references into static fields so other scripts can
 * reach them, and FixedUpdate runs a one-time colour setup shortly after Start. Static game state
 * in staticStatus, GameTime, Abilities and TutorialMode gates every branch, and EarthQuake and
 * EndQuake shake and then restore the camera and the colour layer together.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;




public class mainCamLaser : MonoBehaviour
{
    private GameObject amainView;
    private Camera mainView;
    private cicada cic;
    /// <summary>
    /// Last tile highlighted red. Start sets it to the main camera object as a marker meaning no
    /// tile yet, and the move logic swaps that for the first tapped tile.
    /// </summary>
    public GameObject prevCollider = null;
    public GameObject oCic;
    public GameObject mushLight;
    public GameObject mushLight2;
    public GameObject laser1;
    public GameObject laser2;
    public GameObject Enemy_fracture;
    /// <summary>
    /// Stays true until FixedUpdate has run init once. timesnap holds Start's fixed time, so timer
    /// measures the time since Start.
    /// </summary>
    private bool refresh = true;
    /// <summary>
    /// Flips on each shot so that laser1 and laser2 fire in turn.
    /// </summary>
    private bool altfire = false;
    private float timesnap;
    private float timer;
    public Texture button;
    public GameObject mainLight;
    public GameObject partical;
    public GameObject partical2;
    public GameObject JustColours;
    public GameObject CorruptedEffect;
    /// <summary>
    /// Static, so it keeps its value across scene loads. The teleport branch clears it, and nothing
    /// in this class sets it back.
    /// </summary>
    public static bool allowedToTeleport = true;
    public static GameObject smainLight;
    public static GameObject spartical;
    public static GameObject spartical2;
    public static GameObject sCic;
    public static GameObject sJustColours;
    public static GameObject sMushLight;
    public static GameObject sMushLight2;
    public static GameObject cammy;
    public static GameObject destination;
    public static GameObject xcross;
    public GameObject cross;
    /// <summary>
    /// When true, every tap action in Update is skipped. Start resets it to false.
    /// </summary>
    public static bool disabledRaycast;
    /// <summary>
    /// Direction of the next shake step: false pushes +x/+z, true pulls back.
    /// </summary>
    private bool earthquakeDirection = false;
    /// <summary>
    /// Camera and colour layer positions captured in Start; EndQuake snaps both back to these.
    /// </summary>
    private Vector3 defaultCammy;
    private Vector3 defaultJC;


    // Use this for initialization

    void Start()
    {
        
        staticStatus.intialize();
        amainView = GameObject.FindWithTag("MainCamera");
        mainView = amainView.GetComponent<Camera>();
        prevCollider = GameObject.FindWithTag("MainCamera");
        sMushLight = mushLight;
        sMushLight2 = mushLight2;
        timesnap = Time.fixedTime;
        timer = timesnap - Time.fixedTime;
        refresh = true;
        smainLight = mainLight;
        // Both particle objects start hidden, and other scripts reach them through spartical and
        // spartical2.
        partical.SetActive(false);
        spartical = partical;
        partical2.SetActive(false);
        spartical2 = partical2;
        cammy = this.gameObject;
        sCic = oCic;
        sJustColours = JustColours;
        defaultCammy = cammy.transform.position;
        defaultJC = JustColours.transform.position;
        // Static fields outlive the scene, so this is reset on each start.
        disabledRaycast = false;
        xcross = cross;

        if (!Abilities.hardisinuse)
        {
            CorruptedEffect.SetActive(false);
        }

        // In tutorial steps 1 and 3 the cicada begins at the position returned by the vision start
        // tile's instantTravel.
        if (TutorialMode.tutorialmode)
        {
            switch (TutorialMode.tutorialSeq)
            {
                case 1:
                case 3: sCic.transform.position = GameTime.gt.visionStartTile.GetComponent<touch>().instantTravel();
                    break;
            }
           
        }
    }


    /// <summary>
    /// Starts the shake at once and repeats it every 0.1 s until EndQuake cancels it, alongside the
    /// earthquake vibration pattern.
    /// </summary>
    public void EarthQuake()
    {
        
        InvokeRepeating("EarthRepeat", 0, 0.1f);
        OSHookBridge.timedVibrateWithPattern(OSHookBridge.earthQuake, -1);
    }

    /// <summary>
    /// Moves the camera and JustColours by the same offset so they stay aligned. Steps alternate
    /// between +0.2 x/+0.1 z and the reverse, so every two calls bring both back to where they
    /// began, e.g. x 0 → 0.2 → 0.
    /// </summary>
    private void EarthRepeat()
    {

        Vector3 temp = cammy.transform.position;
        Vector3 temp2 = JustColours.transform.position;

        if (earthquakeDirection)
        {
            temp.x = temp.x - .2f;
            temp.z = temp.z - 0.1f;
            temp2.x = temp2.x - .2f;
            temp2.z = temp2.z - 0.1f;

            JustColours.transform.position = temp2;
            cammy.transform.position = temp;
            earthquakeDirection = false;
        }

        else if (!earthquakeDirection)
        {
            temp.x = temp.x + .2f;
            temp.z = temp.z + 0.1f;
            temp2.x = temp2.x + .2f;
            temp2.z = temp2.z + 0.1f;
            JustColours.transform.position = temp2;
            cammy.transform.position = temp;
            earthquakeDirection = true;
        }
    }

    /// <summary>
    /// Restores the positions saved in Start rather than undoing the last step, so it also settles
    /// a shake that stopped on an odd step.
    /// </summary>
    public void EndQuake()
    {
        CancelInvoke("EarthRepeat");
        JustColours.transform.position = defaultJC;
        cammy.transform.position = defaultCammy;
    }


    /// <summary>
    /// Picks a random weapon colour and applies it to the vines, both mushroom lights and both
    /// lasers, choosing each laser's line texture by the colour's index from colourToNo. Setting
    /// sharedMaterial.color changes the shared material, so every renderer using it changes too.
    /// </summary>
    private void init()
    {
        staticStatus.weaponColour = staticStatus.randomizeWeapon();
        GameTime.colorVines(staticStatus.weaponColour);
        mushLight.GetComponent<SpriteRenderer>().color = staticStatus.weaponColour;
        laser1.GetComponent<MeshRenderer>().sharedMaterial.color = staticStatus.weaponColour;
        laser1.GetComponent<LineRenderer>().material.mainTexture = staticStatus.laserTextures[staticStatus.colourToNo(staticStatus.weaponColour)];
        mushLight2.GetComponent<SpriteRenderer>().color = staticStatus.weaponColour;
        laser2.GetComponent<MeshRenderer>().sharedMaterial.color = staticStatus.weaponColour;
        laser2.GetComponent<LineRenderer>().material.mainTexture = staticStatus.laserTextures[staticStatus.colourToNo(staticStatus.weaponColour)];


    }

    /// <summary>
    /// Sends an enemy through the gate rings to a tile. It marks an ability in use, halts enemies,
    /// and places the start rings 7.5 above the enemy and the end rings 7.5 above the target. It
    /// then gives both gates the enemy and target through corruptionOveride before dropping them
    /// with dropthis.
    /// </summary>
    public void enemyTeleport(Vector3 enemyPos, Vector3 square, GameObject e)
    {
        
        // The target is lifted 1 unit first, so the end rings sit 8.5 above the given y and the
        // gates receive the lifted point.
        square.y = square.y + 1.0f;
        Abilities.abilityINUSE = true;
        GameTime.haltEnemies(true);
        
        Vector3 rise1 = enemyPos;
        rise1.y = rise1.y + 7.5f;       
        GameTime.sStartRings.transform.position = rise1;
        rise1 = square;
        rise1.y = rise1.y + 7.5f;      
        GameTime.sEndRings.transform.position = rise1;

        GameTime.sStartRings.GetComponentInChildren<Gate>().corruptionOveride(e, square);
        GameTime.sEndRings.GetComponentInChildren<Gate>().corruptionOveride(e, square);

        GameTime.sStartRings.GetComponentInChildren<Gate>().dropthis();
        GameTime.sEndRings.GetComponentInChildren<Gate>().dropthis();
    }

    private void FixedUpdate()
    {
        // init runs on the first fixed step more than 0.05 s after Start. Clearing refresh first
        // keeps it from running again.
        timer = Time.fixedTime - timesnap;
        if (refresh && timer > 0.05f)
        {
            refresh = false;
            init();
           
        }
    }

    private void abilityVib()
    {
        OSHookBridge.timedVibrateWithPattern(OSHookBridge.ability, -1);
    }
    public AudioClip ac1;
    public AudioClip ac2;
    public AudioClip ac3;
    public AudioClip ac4;
    public AudioClip ac5;
    // Update is called once per frame
    void Update()
    {
        // Only the frame on which the primary button goes down counts, and one tap reaches at most
        // one branch below.
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit;
            Ray ray = mainView.ScreenPointToRay(Input.mousePosition);

            // Nothing happens when the ray hits no collider.
            if (Physics.Raycast(ray, out hit))
            {
               
                //move cicada logic
                if (!staticStatus.ispaused() && !disabledRaycast)
                {
                    // A move needs a floor tile, a cicada not already moving forward, no end
                    // screen, halted() at 0 and no UI under the pointer. If any of these fail, the
                    // chain falls through to the teleport test, which is how taps on tiles
                    // teleport while halted() is 2.
                    if (hit.collider.tag == "floorTile" && !cicada.foward && !laser.endscreen && GameTime.halted() == 0 && !EventSystem.current.IsPointerOverGameObject())
                    {
                        // Outside the tutorial moves are always allowed; inside it, only while
                        // cicadaMovelocked is off.
                        if (!TutorialMode.tutorialmode || (!TutorialMode.cicadaMovelocked &&  TutorialMode.tutorialmode))
                        {
                            //get the cicadaOnMe of touch object that was clicked
                            int cic = hit.collider.GetComponent<touch>().cicadaonme;



                            //set bounds for checking
                            //check +1 -1
                            int sideA = cic - 1;
                            // Tiles are counted in rows of eight, so ±1 gives the same-row
                            // neighbours and ±8 gives the tiles one row away. Example: tapping
                            // tile 17 gives sideA 16, sideB 18, sideC 25, sideD 9.
                            int sideB = cic + 1;
                            int sideC = cic + 8;
                            int sideD = cic - 8;

                            // A left neighbour of 8, 16 … 56 or a right neighbour of 1, 9 … 57
                            // would wrap to another row, so it is set to -1 to stop it matching.
                            // With tile 17 tapped, sideA 16 becomes -1, so a cicada on 16 cannot
                            // step to 17.
                            switch (sideA)
                            {
                                case 8:
                                case 16:
                                case 24:
                                case 32:
                                case 40:
                                case 48:
                                case 56:
                                    sideA = -1;
                                    break;
                            }

                            switch (sideB)
                            {
                                case 1:
                                case 9:
                                case 17:
                                case 25:
                                case 33:
                                case 41:
                                case 49:
                                case 57:
                                    sideB = -1;
                                    break;
                            }



                            // The tap counts only if the cicada's current tile is one of the four
                            // neighbours, i.e. the tapped tile is one step away.
                            if ((staticStatus.currentPosition == sideA) || (staticStatus.currentPosition == sideB) || (staticStatus.currentPosition == sideC) || (staticStatus.currentPosition == sideD))
                            {
                                // On the first valid tap the camera marker is swapped for a real
                                // tile so that the colour reset below works on a tile.
                                if (prevCollider == amainView)
                                {
                                    prevCollider = hit.collider.gameObject;
                                }
                                // The old highlight goes back to its tile's myDefault colour
                                // before the new tile turns red.
                                prevCollider.GetComponent<Collider>().GetComponent<Renderer>().material.color = prevCollider.GetComponent<touch>().myDefault;
                                hit.collider.GetComponent<MeshRenderer>().enabled = true;
                                hit.collider.GetComponent<Renderer>().material.color = Color.red;
                                soundFXManager._soundFXManger.playSound(16);
                                prevCollider = hit.collider.gameObject;
                                // Direction comes from where the cicada's index sits relative to
                                // the tapped tile: one less gives 0, one more 180, eight more 90,
                                // eight less 270. Example: tapping 17 with the cicada on 25 gives
                                // 90.
                                int direction = -1;
                                if (staticStatus.currentPosition == sideA)
                                {
                                    direction = 0;
                                }
                                else if (staticStatus.currentPosition == sideB)
                                {
                                    direction = 180;
                                }
                                else if (staticStatus.currentPosition == sideC)
                                {
                                    direction = 90;
                                }
                                else if (staticStatus.currentPosition == sideD)
                                {
                                    direction = 270;
                                }
                                oCic.GetComponent<cicada>().Move(direction);
                            }
                        }
                          
                    }
                    //teleport logic
                    else if (allowedToTeleport == true && hit.collider.tag == "floorTile" && !laser.endscreen && GameTime.halted() == 2 && !EventSystem.current.IsPointerOverGameObject() && !hit.collider.gameObject.GetComponent<touch>().isEnemyOnMe())
                    {
                        // A teleport needs allowedToTeleport, a floor tile with no enemy, no end
                        // screen, halted() at 2 and no UI under the pointer. The sound is skipped
                        // while teleCorrupted is set.
                        if (!Abilities.teleCorrupted)
                        {
                        soundFXManager._soundFXManger.playSound(23);
                        }
                        // Cleared at once so that a second tap cannot start another teleport.
                        allowedToTeleport = false;

                        // The start rings go 7.5 above the cicada and the end rings 7.5 above the
                        // tapped tile.
                        Vector3 rise = oCic.transform.position;
                        
                        rise.y = rise.y + 7.5f;
                        GameTime.sStartRings.transform.position = rise;
                        rise = hit.collider.transform.position;
                        
                        rise.y = rise.y + 7.5f;
                        GameTime.sEndRings.transform.position = rise;

                        if(Abilities.hardisinuse)
                        {
                            // In hard mode, getSurrounded is read for the cicada's tile before it
                            // leaves. The bonus distance is the sum of the differences of the
                            // absolute values of the two coordinate pairs, e.g. (1,2) to (4,6)
                            // gives 3 + 4 = 7.
                            int pos = oCic.GetComponent<cicada>().returnPos();
                            bool enemyIsSurrounded = EnemyController.EC.getSurrounded(pos);
                            int newPos = hit.collider.GetComponent<touch>().cicadaonme;
                            int[] xyCic = staticStatus.retrievesMagnetude(pos, false);
                            int[] xyTouch = staticStatus.retrievesMagnetude(newPos, false);
                            int distance = Mathf.Abs(Mathf.Abs(xyCic[0]) - Mathf.Abs(xyTouch[0])) + Mathf.Abs(Mathf.Abs(xyCic[1]) - Mathf.Abs(xyTouch[1]));
                            BonusManager._BM.TeleBonus(distance, enemyIsSurrounded);
                        }




                        // The gates drop once the rings are placed. The pending move is then
                        // deleted, and both prevCollider and the static destination point at the
                        // target tile.
                        GameTime.sStartRings.GetComponentInChildren<Gate>().dropthis();
                        GameTime.sEndRings.GetComponentInChildren<Gate>().dropthis();
                        sCic.GetComponent<cicada>().DeleteMove();
                        prevCollider = hit.collider.gameObject;
                        destination = hit.collider.gameObject;
                        
                        //TUT
                        if (TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 3 && TutorialMode.colourLock)
                        {
                            // In tutorial step 3, a teleport while colourLock is set lifts the
                            // lock, shrinks the highlight and fires the weapon once.
                            TutorialMode.colourLock = false;
                            UIGrowth.UIGrowthSinglton.Shrink();
                            staticStatus.fireweapon();

                        }

                    }
                    //enemy logic
                    else if (hit.collider.tag == "enemy" && staticStatus.boom == 0 && !staticStatus.ispaused() && GameTime.halted() != 2 && GameTime.halted() != 1 && !EventSystem.current.IsPointerOverGameObject() && !TutorialMode.weaponsLock)
                    {
                        // Firing needs boom at 0, no pause, halted() neither 1 nor 2, no UI under
                        // the pointer and weaponsLock off. The hit enemy's position and object are
                        // stored in staticStatus as the target before any laser fires.
                        if (Abilities.hardisinuse)
                        {
                            AccurateTime._AT.enemyClicked();
                        }
                        staticStatus.target = hit.collider.transform.position;
                        staticStatus.GOTarget = hit.collider.gameObject;

                        //if you are playing in expert mode and you are not trying to shield youself and the enemies colour matches your colour and the enemy is not other end of shield
                        if (Abilities.hardisinuse && ExpertControl.shieldMode() && hit.collider.gameObject.GetComponentInChildren<shields>().checkShieldColor() == staticStatus.weaponColour && hit.collider.gameObject.GetComponentInChildren<shields>().isShieldOn())
                        {
                            // Expert shield case: the enemy's shield is on and matches the weapon
                            // colour, so the shot goes at the shield, still alternating lasers.
                            if (altfire)
                            {
                                laser1.GetComponent<laser>().firelaserAtShield();
                                altfire = false;
                            }
                            else if (!altfire)
                            {
                                laser2.GetComponent<laser>().firelaserAtShield();
                                altfire = true;
                            }

                        }
                        else
                        {
                            // && binds tighter than ||, so this reads (not shield mode and shade
                            // equals weapon colour) or vision shots remain. A vision shot
                            // therefore fires a real laser whatever the colour.
                            if (!ExpertControl.shieldMode() && hit.collider.gameObject.GetComponent<Enemy>().shade == staticStatus.weaponColour || Abilities.visionshot > 0)
                            {
                                if (Abilities.visionshot > 0)
                                {
                                    // In hard mode, the first vision shot of a batch (count still
                                    // at d_visionshot) records the enemy's outColor, and later
                                    // shots are checked against it. The count then drops by one.
                                    if (Abilities.hardisinuse && Abilities.visionshot == Abilities.d_visionshot)
                                    {
                                        BonusManager._BM.setColourMatch(hit.collider.GetComponent<Enemy>().outColor);
                                    } 
                                    else if (Abilities.hardisinuse)
                                    {
                                        BonusManager._BM.checkColourMatch(hit.collider.GetComponent<Enemy>().outColor);
                                    }
                                    Abilities.visionshot -= 1;

                                    //TUT
                                    if (TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 1 && TutorialMode.moverstep == 10)
                                    {
                                        // Tutorial step 1 advances from mover step 10 to 11 on a
                                        // vision shot.
                                        TutorialMode.moverstep++;
                                        UIGrowth.UIGrowthSinglton.Shrink();
                                    }
                                }

                                if (altfire)
                                {
                                    laser1.GetComponent<laser>().firelaser();
                                    altfire = false;
                                }
                                else if (!altfire)
                                {
                                    laser2.GetComponent<laser>().firelaser();
                                    altfire = true;
                                }
                            }
                            else
                            {
                                // Any other shot fires a dud from the next laser in turn.
                                if (altfire)
                                {
                                    laser1.GetComponent<laser>().dudlaser();
                                    altfire = false;
                                }
                                else if (!altfire)
                                {
                                    laser2.GetComponent<laser>().dudlaser();
                                    altfire = true;
                                }
                            }
                        }
                    }

                    else if (hit.collider.tag == "cog" && !EventSystem.current.IsPointerOverGameObject())
                    {
                        // A tap on the cog pauses the game unless UI is under the pointer.
                        staticStatus.pauseGame();

                    }

                    else if (hit.collider.tag == "triVision" && Abilities.vision_current == 0 && Abilities.visionActive && !Abilities.abilityINUSE)
                    {
                        // Each ability button needs its counter at 0, its active flag and no
                        // ability in use. It plays sound 1, vibrates, runs its entry in
                        // Abilities.activations (1 vision, 3 earthquake, 2 burrow), marks its
                        // cooldown, reloads its counter and disconnects its piece from the
                        // TickTock cube. Vision also pauses the music and reloads with
                        // d_visionshot.
                        soundFXManager._soundFXManger.playSound(1);
                        soundFXManager._soundFXManger.pauseMusic();
                        //TUT
                        if (TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 1)
                        {
                            UIGrowth.UIGrowthSinglton.Shrink();
                            ArrowControl._arrowControl.closeArrow();
                        }

                        abilityVib();
                        Abilities.activations[1]();
                        Abilities.visionOnCD = true;
                        Abilities.vision_current = Abilities.d_visionshot;
                        GameTime.sTickTockCube.GetComponent<TickTock>().disconnect(GameTime.sTickTockCube.GetComponent<TickTock>().eye);

                    }
                    else if (hit.collider.tag == "triEarthQuake" && Abilities.ultrasonic_Shot_current == 0 && Abilities.earthActive && !Abilities.abilityINUSE)
                    {
                        soundFXManager._soundFXManger.playSound(1);
                        //TUT
                        if(TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 2)
                        {
                            UIGrowth.UIGrowthSinglton.Shrink();
                            ArrowControl._arrowControl.closeArrow();
                        }

                        abilityVib();
                        Abilities.activations[3]();
                        Abilities.shockOnCD = true;
                        Abilities.ultrasonic_Shot_current = Abilities.ultrasonic_Shot_CD;
                        GameTime.sTickTockCube.GetComponent<TickTock>().disconnect(GameTime.sTickTockCube.GetComponent<TickTock>().shock);
                    }
                    else if (hit.collider.tag == "triBurrow" && Abilities.burrow_current == 0 && Abilities.teleportActive && !Abilities.abilityINUSE)
                    {
                        soundFXManager._soundFXManger.playSound(1);
                        //TUT
                            if(TutorialMode.tutorialmode && TutorialMode.tutorialSeq == 3)
                            {
                                UIGrowth.UIGrowthSinglton.Shrink();
                                ArrowControl._arrowControl.closeArrow();
                            }
                        abilityVib();
                        Abilities.activations[2]();
                        Abilities.teleportOnCD = true;
                        Abilities.burrow_current = Abilities.burrow_CD;
                        GameTime.sTickTockCube.GetComponent<TickTock>().disconnect(GameTime.sTickTockCube.GetComponent<TickTock>().teleport);

                    // Only the burrow button records the cicada's old position.
                    cicada.setOldPos();
                }
                

            }
        }
        }
    }
}
