/*
 * Turns touch input into aiming, shooting, grenade throws, gun switching and reloads for the
 * player in a fixed 800×480 layout. Start keeps one primary and one secondary gun under the
 * player's hand bones and tops up both magazines from reserve ammo held in UserProfile. Update
 * walks the touches each frame, moves the aim point, raycasts shots and applies hit results to
 * enemies, hostages and pickups. LateUpdate then activates the gun that the Animator's GunAndRose
 * value selects, finishes reloads, and places the crosshair and sniper scope from the shared aim
 * point. Animator bools such as IsHighGun, Shoot, IsReload and SwitchGun carry state between these
 * steps.
 */
using UnityEngine;
using System.Collections;

public class CrosshairScript : MonoBehaviour
{

    /// <summary>
    /// UI panels used by the pause logic; a non-null, inactive bombPanel is required before Escape
    /// or an app pause can open the pause panel.
    /// </summary>
    public GameObject pausePanel;
    public GameObject gameControlPanel;
    public GameObject gameOverPanel;
    public GameObject optionPanel;
    public GameObject bombPanel;
    /// <summary>
    /// Prefabs spawned on hits, shots and grenade throws; heGren, flashbang and motolov are chosen
    /// by UserProfile.currentSpecialWeapon in CreateBomb.
    /// </summary>
    public GameObject bulletImpact;
    public GameObject blood;
    public GameObject heGren;
    public GameObject flashbang;
    public GameObject motolov;
    public GameObject gunTrash;
    public GameObject bulletTrailPre;
    public GameObject deadBody;
    public GameObject reloadLabel;
    /// <summary>
    /// Drawn by OnGUI in a 165×165 box under the sniperScope overlay, centred on the aim point.
    /// </summary>
    public RenderTexture MiniMapTexture;
    public Material MiniMapMaterial;
    public Camera zoomCam;
    public Camera mainCam;
    public Texture sniperScope;
    /// <summary>
    /// Four crosshair arms whose gap from the aim point is crosshairSize, repositioned every
    /// LateUpdate.
    /// </summary>
    public dfSprite crossLeft;
    public dfSprite crossRight;
    public dfSprite crossUp;
    public dfSprite crossDown;
    /// <summary>
    /// Prefabs from which one is picked at random to replace a shot CHIM(Clone).
    /// </summary>
    public GameObject[] elements;

    /// <summary>
    /// Button areas in 800×480 layout units, tested against Touch.position, whose origin is the
    /// bottom-left corner, so Fire at (670,0) is a 130-unit square in the bottom-right.
    /// </summary>
    private Rect Fire;
    private Rect Bom;
    private Rect Switch;
    private Rect Reload;
    private Rect Call;

    /// <summary>
    /// Aim point in 800×480 units with y measured upward; every raycast, the zoom camera direction,
    /// the crosshair and the scope are derived from it.
    /// </summary>
    private Vector2 touchpos;
    /// <summary>
    /// Aim saved by the last swipe; after a shot touchpos eases back toward it.
    /// </summary>
    private Vector2 tempFirePos;
    private Vector3 zoomPos;

    /// <summary>
    /// True only while the scoped gun is out; OnGUI draws the scope only when this and IsHighGun
    /// are both set.
    /// </summary>
    private bool isSniper;
    /// <summary>
    /// Set by a shot and cleared once timeRecoil reaches gunInfo.reAttack, which limits the fire
    /// rate while the Fire area is held.
    /// </summary>
    private bool isFired;
    /// <summary>
    /// Reload request from the Reload button; LateUpdate acts on it and clears it.
    /// </summary>
    private bool customReload;
    /// <summary>
    /// Seconds since the last shot; it drives both the muzzle flash timeout and the refire delay.
    /// </summary>
    private float timeRecoil;
    /// <summary>
    /// Pixel gap between the crosshair arms and the aim point: 4 at rest, jumping to gunInfo.recoil
    /// on a shot.
    /// </summary>
    private float crosshairSize = 4f;

    private Animator anim;

    private GameObject player;
    private GameObject playerGun;
    private PlayerInfo playerInfo;
    private GunInfo gunInfo;
    private Transform leftHand;
    private Transform rightHand;
    /// <summary>
    /// Shared by the shot raycast and CreateBomb; the laser gun also draws to its last point.
    /// </summary>
    private RaycastHit hit;

    private TeamManagerScript callTeam;
    /// <summary>
    /// Accumulates scaled time while the SandClock slow motion runs.
    /// </summary>
    private float timerTimeScale = 0f;


    /// <summary>
    /// Setup must run before Update, because Update and LateUpdate assume player, anim, leftHand,
    /// rightHand, playerGun and gunInfo are assigned.
    /// </summary>
    void Start()
    {
        //Find for team script for call team
        if (GameObject.Find("TeamManager"))
        {
            // callTeam stays null when no TeamManager object exists, and every later use checks it
            // first.
            callTeam = GameObject.Find("TeamManager").GetComponent<TeamManagerScript>();
        }

        //UGUI effect font
        reloadLabel.GetComponent<dfLabel>().Text = Language.RELOAD;


        //player info
        player = GameObject.FindGameObjectWithTag("Player");
        // The Player-tagged object supplies PlayerInfo and the Animator that all later state
        // checks read.
        playerInfo = player.GetComponent<PlayerInfo>();

        //anim player
        anim = player.GetComponent<Animator>();

        // The aim starts at the centre of the 800×480 layout.
        touchpos = new Vector2(400f, 240f);
        tempFirePos = touchpos;


        //set first value for aim
        if (UserProfile.currentPrigun == 2)
        {
            // currentPrigun 2 sets IsAWP and the scope; 3 sets IsAWP without the scope; any other
            // value clears both.
            isSniper = true;
            anim.SetBool("IsAWP", true);
        }
        else if (UserProfile.currentPrigun == 3)
        {
            isSniper = false;
            anim.SetBool("IsAWP", true);
        }
        else
        {
            isSniper = false;
            anim.SetBool("IsAWP", false);
        }
        //For sniper aim
        zoomCam.enabled = isSniper;

        //main gun bind
        leftHand = player.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai T/Xg.Canh Tay1 T/Xg.Canh Tay2 T/Xg.Co Tay T/Xg.Ngon Tay T");

        //sub gun bind
        rightHand = player.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");

        //setup first value for main gun
        for (int i = 0; i < 9; i++)
        {
            if (i == UserProfile.currentPrigun)
            {
                // Destroy is deferred to the end of the frame, so GetChild(i) still sees all nine
                // children during the loop; from then on the kept gun is the hand's only child,
                // which is why later code reads GetChild(0).
                playerGun = leftHand.GetChild(i).gameObject;
                playerGun.SetActive(true);
            }
            else
            {
                // Every other primary gun child is removed, leaving one gun under leftHand.
                Destroy(leftHand.GetChild(i).gameObject);
            }
        }
        //main gun info
        gunInfo = playerGun.GetComponent<GunInfo>();
        //setup ammo for main gun
        if (gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] <= UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun])
        {
            // Example with oneAmmo 30, magazine 12, reserve 40: 18 are needed and 18 ≤ 40, so the
            // reserve drops to 22 and the magazine becomes 30.
            UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] -= gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun];
            UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] = gunInfo.oneAmmo;
        }
        else
        {
            // With reserve 10 instead, 18 > 10, so the magazine takes all of it (12 + 10 = 22) and
            // the reserve goes to 0.
            UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] += UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun];
            UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] = 0;
        }


        //setup first value for sub gun
        for (int i = 0; i < 6; i++)
        {
            if (i == UserProfile.currentSubgun)
            {
                playerGun = rightHand.GetChild(i).gameObject;
            }
            else
            {
                Destroy(rightHand.GetChild(i).gameObject);
            }
        }
        //sub gun info
        gunInfo = playerGun.GetComponent<GunInfo>();
        //setup ammo for sub gun
        if (gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] <= UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun])
        {
            // The same top-up as the primary gun, using the secondary ammo arrays and the kept
            // right-hand child; this gun is not activated here, since LateUpdate picks the active
            // gun.
            UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] -= gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun];
            UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] = gunInfo.oneAmmo;
        }
        else
        {
            UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] += UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun];
            UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] = 0;
        }

        //button value
        Fire = new Rect(670, 0, 130, 130);
        // Layout rectangles for the other buttons; a touch outside all of them counts as a swipe
        // that moves the aim.
        Bom = new Rect(460, 3, 93, 92);
        Switch = new Rect(560, 0, 103, 103);
        Reload = new Rect(705, 135, 91, 90);
        Call = new Rect(716, 229, 80, 80);

    }


    /// <summary>
    /// Handles death and end states, the pause key, per-touch input, recoil recovery and the
    /// SandClock timer, in that order.
    /// </summary>
    void Update()
    {
        #region Killed Things
        //Dead
        if (playerInfo.getHP() <= 0)
        {
            // Destroy takes effect after this frame, so the rest of Update still runs once; the
            // object holding this script is removed when the player's HP reaches 0 or below.
            Destroy(gameObject);
        }

        //Last kill or gameOver with zone
        if ((anim.GetCurrentAnimatorStateInfo(0).IsName("Win")) || (anim.GetCurrentAnimatorStateInfo(0).IsName("Lose")))
        {
            // Removes this object once the Animator's layer 0 enters the Win or Lose state, which
            // stops all later input handling.
            Destroy(gameObject);
        }

        //Pause
        if (Input.GetKeyUp(KeyCode.Escape) && GameObject.Find("Loading") == null && !gameOverPanel.activeInHierarchy && bombPanel && !bombPanel.activeInHierarchy)
        {
            //collect for keep memory
            System.GC.Collect();

            // Escape (the Android back key in Unity) closes the options panel back to pause;
            // otherwise it toggles pause.
            if (!optionPanel.activeInHierarchy)
            {
                // The pause panel and the control panel are flipped together, and timeScale
                // follows the pause panel: 0 while it is shown, 1 when it is hidden.
                pausePanel.SetActive(!pausePanel.activeInHierarchy);
                Time.timeScale = pausePanel.activeInHierarchy ? 0 : 1;
                gameControlPanel.SetActive(!gameControlPanel.activeInHierarchy);
            }
            else
            {
                optionPanel.SetActive(false);
                pausePanel.SetActive(true);
            }
        }
        #endregion
        //Touch logic
        if (!PlayerInfo.isWon && Bomb.randomString == string.Empty && Time.timeScale > 0)
        {
            // Each touch is tested against the areas in priority order (Fire, Bom, Call, Switch,
            // Reload) and lands in the first that matches, falling through to swiping; so two
            // fingers can fire and aim in the same frame.
            int i = 0;
            while (i < Input.touchCount)
            {
                Touch t = Input.GetTouch(i);

                //*****************************************
                #region Touch Fire area
                //Touch Fire area
                if (Fire.Contains(t.position))
                {
                    //Check sub or main ammo for shooting
                    if ((anim.GetBool("IsHighGun") && UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] > 0) || (!anim.GetBool("IsHighGun") && UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] > 0))
                    {
                        // Fire needs no Began phase, so holding the button keeps firing once
                        // isFired clears; no shot is taken during the Start Game, Switch gun,
                        // Reload or HE animator states.
                        if (!isFired && !anim.GetCurrentAnimatorStateInfo(0).IsName("Start Game") && !anim.GetCurrentAnimatorStateInfo(0).IsName("Switch gun") && !anim.GetCurrentAnimatorStateInfo(0).IsName("Reload") && !anim.GetCurrentAnimatorStateInfo(0).IsName("HE"))
                        {
                            //MuzzleFlash position//
                            Vector3 flashPos = playerGun.transform.Find("MuzzleFlash").position;


                            //Reduce ammo//
                            if (anim.GetBool("IsHighGun"))
                            {//High gun
                                // The ammo count is clamped at 0 after the decrement; the guard
                                // above already requires at least one round.
                                UserProfile.playerPrigunAmmo[UserProfile.currentPrigun]--;
                                //compare ammo not to minus
                                UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] = UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] < 0 ? 0 : UserProfile.playerPrigunAmmo[UserProfile.currentPrigun];
                                //Bullet impact when shoot
                                Instantiate(gunTrash, playerGun.transform.position, player.transform.rotation);
                                //Bullet trail when shoot
                                Instantiate(bulletTrailPre, flashPos, zoomCam.transform.rotation);
                            }
                            else
                            {//Low gun
                                // Secondary gun 4 spawns no casing or trail; its shot is drawn by
                                // the LineRenderer update further down in Update.
                                UserProfile.playerSubgunAmmo[UserProfile.currentSubgun]--;
                                //compare ammo not to minus
                                UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] = UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] < 0 ? 0 : UserProfile.playerSubgunAmmo[UserProfile.currentSubgun];
                                //Bullet impact when shoot - Exception for sub gun 4
                                if (UserProfile.currentSubgun != 4)
                                {
                                    Instantiate(gunTrash, playerGun.transform.position, player.transform.rotation);
                                    //Bullet trail when shoot
                                    Instantiate(bulletTrailPre, flashPos, zoomCam.transform.rotation);
                                }
                            }

                            //Shooted
                            playerInfo.Shooted++;

                            //Sound shoot
                            AudioSource.PlayClipAtPoint(playerGun.audio.clip, player.transform.position, GameSetting.soundVol);
                            //True animation                        
                            anim.SetBool("Shoot", true);
                            //true muzzle flash
                            playerGun.transform.Find("MuzzleFlash").gameObject.SetActive(true);
                            // isFired blocks more shots until reAttack elapses; after the hit
                            // handling, crosshairSize jumps to gunInfo.recoil and later eases back
                            // toward 4.
                            isFired = true;


                            //Raycast to touch pos
                            Ray ray = mainCam.ScreenPointToRay(new Vector3(touchpos.x, touchpos.y, 0));
                            // The ray is cast from the aim point, not from the finger on the Fire
                            // button, so it goes where the crosshair is; hits on Player-tagged
                            // colliders produce nothing, and unmatched surfaces get an impact
                            // decal turned to the hit normal.
                            if (Physics.Raycast(ray.origin, ray.direction, out hit, mainCam.farClipPlane))
                            {
                                //Check what object hit
                                GameObject targetObj = hit.collider.gameObject;

                                // The hit collider's root object classifies the hit; for a Zone
                                // the damage goes to the first child of its Spawn object, whatever
                                // part of the zone was struck.
                                if (targetObj.transform.root.name.Contains("Zone"))
                                {
                                    //for shot enemy
                                    if (targetObj.transform.root.Find("Spawn").childCount > 0)
                                    {
                                        // Only an Enemy-tagged spawn child takes damage here.
                                        if (targetObj.transform.root.Find("Spawn").GetChild(0).tag == "Enemy")
                                        {
                                            //Get target
                                            GameObject target = targetObj.transform.root.Find("Spawn").GetChild(0).gameObject;

                                            //Instantiate blood//
                                            Instantiate(blood, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));

                                            //Animator
                                            Animator enemyAnimator = target.GetComponent<Animator>();

                                            //if walking
                                            if (enemyAnimator.enabled)
                                            {
                                                // A disabled Animator marks an enemy already killed
                                                // into a ragdoll, so further shots only draw blood.
                                                EnemyInfo enemyInfo = target.GetComponent<EnemyInfo>();
                                                //HeadShot
                                                if (targetObj.name == "Xg.Co")
                                                {
                                                    // A hit on the collider named Xg.Co deals
                                                    // headShotDame and counts a HeadShot when it kills;
                                                    // any other part deals normalShotDame.
                                                    enemyInfo.HP -= gunInfo.headShotDame;

                                                    if (enemyInfo.HP <= 0)
                                                    {
                                                        playerInfo.HeadShot++;

                                                        // Headshot kills with any of these six gun names
                                                        // also add to the shared pistol-headshot counter.
                                                        if (gunInfo.name == "Glock" || gunInfo.name == "Desert Eagle" || gunInfo.name == "Five Seven" || gunInfo.name == "Golt Anaconda" || gunInfo.name == "Laser Gun" || gunInfo.name == "M9A1")
                                                        {
                                                            UserProfile.kill_Pistol_All_Headshot += 1;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // gunInfo here is the active gun's info, as
                                                    // refreshed by the switch code and by LateUpdate.
                                                    enemyInfo.HP -= gunInfo.normalShotDame;
                                                }

                                                //Shooted hit
                                                playerInfo.ShootedAcc++;

                                                //Kill enemy
                                                if (enemyInfo.HP <= 0)
                                                {
                                                    //Killed while blinded
                                                    if (target.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Bi Mu"))
                                                    {
                                                        // A kill while the enemy's Animator is in the Bi Mu
                                                        // state adds to kill_FL.
                                                        UserProfile.kill_FL += 1;
                                                    }

                                                    //random sound when killed
                                                    AudioClip[] sound = enemyInfo.deadSound;
                                                    // A random clip from the enemy's deadSound array,
                                                    // played only when it reports ready; an empty array
                                                    // would make the index out of range.
                                                    AudioClip clip = sound[Random.Range(0, sound.Length)];
                                                    if (clip.isReadyToPlay)
                                                    {
                                                        AudioSource.PlayClipAtPoint(clip, mainCam.transform.position, GameSetting.soundVol);
                                                    }

                                                    //If move type 5 and not stopped in shoot area
                                                    if (target.GetComponent<Animator>().GetInteger("MoveType") == 5 && !target.GetComponent<Animator>().GetBool("ShootArea"))
                                                    {
                                                        //Du
                                                        target.transform.Find("Du(Clone)").parent = null;

                                                        //set deadbody
                                                        if (deadBody)
                                                        {
                                                            // In this branch (MoveType 5 with ShootArea off) the
                                                            // Du(Clone) child was detached above so it outlives
                                                            // Destroy(target); the optional deadBody copy takes
                                                            // the enemy's pose and is tagged Enemy.
                                                            GameObject dead = Instantiate(deadBody, target.transform.position, target.transform.rotation) as GameObject;
                                                            dead.tag = "Enemy";
                                                        }

                                                        Destroy(target);
                                                    }
                                                    else//Normal bussiness
                                                    {
                                                        //Enable false
                                                        target.GetComponent<Animator>().enabled = false;

                                                        //For all enemy
                                                        if (target.GetComponent<SeekSteer>() != null)
                                                        {
                                                            // The last waypoint must carry a ShootArea
                                                            // component; its timer is reset when this enemy
                                                            // dies.
                                                            Transform[] waypoints = target.GetComponent<SeekSteer>().waypoints;
                                                            waypoints[waypoints.Length - 1].gameObject.GetComponent<ShootArea>().ResetTime();
                                                        }

                                                        //Destroy dead body
                                                        if (target.GetComponent<DestroyTimer>() != null)
                                                        {
                                                            // Enabling DestroyTimer schedules removal of the
                                                            // ragdoll body.
                                                            target.GetComponent<DestroyTimer>().enabled = true;
                                                        }

                                                        //Add force for rigidbody dead
                                                        if (target.rigidbody)
                                                        {
                                                            // The ragdoll is pushed along the zoom camera's
                                                            // forward axis, which LookAt points at the aim, so
                                                            // the body falls away from the shot.
                                                            target.rigidbody.AddForce(zoomCam.transform.forward * 100);
                                                        }

                                                        //Get gun on hand
                                                        Transform gunOnHand = target.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
                                                        // The enemy's held gun under the right-hand chain
                                                        // gets a Rigidbody if it has none and is unparented
                                                        // so it drops on its own.
                                                        if (gunOnHand.childCount > 0)
                                                        {
                                                            Transform gun = gunOnHand.GetChild(0);

                                                            if (!gun.gameObject.rigidbody)
                                                            {
                                                                gun.gameObject.AddComponent<Rigidbody>();
                                                            }

                                                            if (target.GetComponent<DestroyTimer>() != null)
                                                            {
                                                                // The dropped gun is passed to DestroyTimer,
                                                                // presumably so it is removed along with the body.
                                                                target.GetComponent<DestroyTimer>().gun = gun;
                                                            }
                                                            // Unparenting happens after the Rigidbody is added,
                                                            // so the gun falls as a free physics object.
                                                            gun.parent = null;
                                                        }
                                                    }

                                                    //Killed - plus
                                                    playerInfo.KilledGun++;

                                                    //Count enemy gun killed
                                                    if (gunInfo.name == "Glock")
                                                    {
                                                        // Per-gun kill statistics, keyed by the GunInfo
                                                        // object's name; Golt Anaconda counts toward
                                                        // kill_FS, and other names add nothing here.
                                                        UserProfile.kill_Glock += 1;
                                                    }
                                                    else if (gunInfo.name == "M249")
                                                    {
                                                        UserProfile.kill_M249 += 1;
                                                    }
                                                    else if (gunInfo.name == "AWP")
                                                    {
                                                        UserProfile.kill_AWP += 1;
                                                    }
                                                    else if (gunInfo.name == "M4A1")
                                                    {
                                                        UserProfile.kill_M4A1 += 1;
                                                    }
                                                    else if (gunInfo.name == "AK47")
                                                    {
                                                        UserProfile.kill_AK47 += 1;
                                                    }
                                                    else if (gunInfo.name == "Golt Anaconda")
                                                    {
                                                        UserProfile.kill_FS += 1;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (targetObj.tag == "HE")
                                {//he grenade
                                    // Shooting an HE-tagged object calls HEBumzzz on its
                                    // HegrenScript.
                                    targetObj.GetComponent<HegrenScript>().HEBumzzz();
                                }
                                else if (targetObj.transform.root.name == "Dead Body(Clone)")
                                {//Blood
                                    // Hits on a dead body only spawn blood, with no damage or
                                    // score.
                                    Instantiate(blood, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));


                                }
                                else if (targetObj.transform.root.name == "Spawn Hostage")
                                {//Hostage
                                    // A hostage hit mirrors the enemy kill but uses the left-hand
                                    // chain and needs no HP: one shot ragdolls it and adds to
                                    // KillHostage.
                                    if (targetObj.transform.root.Find("Spawn").GetChild(0).tag == "Hostage")
                                    {//Blood
                                        Instantiate(blood, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));

                                        //Get target
                                        GameObject target = targetObj.transform.root.Find("Spawn").GetChild(0).gameObject;

                                        Animator hostageAnimator = target.GetComponent<Animator>();

                                        // Once its Animator is disabled, the same hostage can't be
                                        // counted twice.
                                        if (hostageAnimator.enabled)
                                        {
                                            //Enable false
                                            hostageAnimator.enabled = false;

                                            //Destroy dead body
                                            target.GetComponent<DestroyTimer>().enabled = true;

                                            //Get gun on hand
                                            Transform gunOnHand = target.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai T/Xg.Canh Tay1 T/Xg.Canh Tay2 T/Xg.Co Tay T/Xg.Ngon Tay T");
                                            // Unlike the enemy branch, DestroyTimer is used here
                                            // without a null check, so hostage spawns must carry
                                            // one.
                                            if (gunOnHand.childCount > 0)
                                            {
                                                Transform gun = gunOnHand.GetChild(0);

                                                if (!gun.gameObject.rigidbody)
                                                {
                                                    gun.gameObject.AddComponent<Rigidbody>();
                                                }


                                                gun.parent = null;

                                                // The gun is handed to DestroyTimer after
                                                // unparenting, as in the enemy branch.
                                                target.GetComponent<DestroyTimer>().gun = gun;
                                            }


                                            //Killed
                                            playerInfo.KillHostage++;
                                        }
                                    }
                                }
                                else if (targetObj.name == "CHIM(Clone)")
                                {//Random element
                                    // Random.Range with ints excludes the upper bound, so any
                                    // index from 0 to elements.Length−1 can be picked.
                                    GameObject element = elements[Random.Range(0, elements.Length)];
                                    Instantiate(element, targetObj.transform.position, element.transform.rotation);
                                    Destroy(targetObj);
                                }
                                else if (targetObj.name == "Heart(Clone)")
                                {//heart
                                    // Pickups are removed on hit; the heart adds 15 HP.
                                    Destroy(targetObj);
                                    playerInfo.HP += 15;
                                }
                                else if (targetObj.name == "Ammo(Clone)")
                                {
                                    // The ammo pickup adds 30 rounds to the primary gun's reserve,
                                    // not to its magazine.
                                    Destroy(targetObj);
                                    UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] += 30;
                                }
                                else if (targetObj.name == "SandClock(Clone)")
                                {//Sand clock
                                    Destroy(targetObj);
                                    // Starts slow motion, which the timer at the end of Update
                                    // ends.
                                    Time.timeScale = 0.5f;

                                }
                                else if (targetObj.name == "Telephony(Clone)")
                                {//Telephony
                                    Destroy(targetObj);
                                    // The telephone pickup creates a team only when a TeamManager
                                    // exists and has no team yet.
                                    if (callTeam && !callTeam.haveTeam)
                                    {
                                        callTeam.CreateTeam();
                                    }
                                }
                                else if (targetObj.tag == "Bia")
                                {
                                    // A Bia-tagged target counts toward KilledGun and is removed.
                                    playerInfo.KilledGun++;
                                    Destroy(targetObj);
                                }
                                else if (targetObj.tag == "Player")
                                {//Nothing

                                }
                                else
                                {
                                    //bullet impact when shot out of zone
                                    Instantiate(bulletImpact, hit.point, Quaternion.FromToRotation(Vector3.forward, hit.normal));
                                }
                            }

                            //recoil effect
                            crosshairSize = gunInfo.recoil;
                        }
                    }
                }
                #endregion
                else
                {
                    //*****************************************
                    #region Touch Bomb area
                    //Bomb
                    if (Bom.Contains(t.position) && t.phase == TouchPhase.Began && anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && t.tapCount == 1)
                    {
                        // heInGame must be positive; CreateBomb decrements it only when its
                        // raycast hits.
                        if (PlayerInfo.heInGame > 0)
                        {
                            StartCoroutine(CreateBomb(touchpos));
                        }
                    }
                    #endregion
                    else
                    {
                        //*****************************************
                        #region Touch Call button
                        if (Call.Contains(t.position) && t.phase == TouchPhase.Began && anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && t.tapCount == 1)
                        {
                            // Calling a team works only for players named Ghost or Police, and
                            // only while no team exists.
                            if (callTeam && !callTeam.haveTeam)
                            {
                                if (player.name == "Ghost" || player.name == "Police")
                                {
                                    callTeam.CreateTeam();
                                }
                            }

                        }
                        #endregion
                        else
                        {
                            //*****************************************
                            #region Touch Switch area
                            //Switch-gun
                            if (Switch.Contains(t.position) && t.phase == TouchPhase.Began && anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && t.tapCount == 1)
                            {
                                //custom reload turn off
                                customReload = false;

                                // IsHighGun flips between the primary and secondary guns; the
                                // sniper scope follows it only when currentPrigun is 2.
                                anim.SetBool("SwitchGun", true);
                                anim.SetBool("IsHighGun", !anim.GetBool("IsHighGun"));

                                //For sniper
                                if (UserProfile.currentPrigun == 2)
                                {
                                    zoomCam.enabled = anim.GetBool("IsHighGun");
                                    isSniper = anim.GetBool("IsHighGun");
                                }

                                //Set gun sequence
                                if (anim.GetFloat("GunAndRose") == 1)
                                {
                                    // GunAndRose 0 selects the left-hand primary gun and 1 the
                                    // right-hand secondary; LateUpdate reads the same value each
                                    // frame and re-activates that gun.
                                    anim.SetFloat("GunAndRose", 0);

                                    playerGun.SetActive(false);
                                    playerGun = leftHand.GetChild(0).gameObject;
                                    playerGun.SetActive(true);
                                }
                                else
                                {
                                    anim.SetFloat("GunAndRose", 1);
                                    playerGun.SetActive(false);
                                    playerGun = rightHand.GetChild(0).gameObject;
                                    playerGun.SetActive(true);
                                }
                                //recalculate guninfo
                                gunInfo = playerGun.GetComponent<GunInfo>();
                            }
                            #endregion
                            else
                            {
                                //*****************************************
                                #region Touch Reload area
                                //Reload
                                if (Reload.Contains(t.position) && t.phase == TouchPhase.Began)
                                {
                                    // Only raises a request; LateUpdate decides whether a reload
                                    // is possible.
                                    customReload = true;
                                }
                                #endregion
                                else
                                {
                                    //*****************************************
                                    #region Touch Fire and Swipe screen area
                                    //Read touch fire when flip scren
                                    anim.SetBool("IsHE", false);
                                    // A swipe clears the one-shot animator triggers set by the
                                    // buttons, so they are not left latched.
                                    anim.SetBool("SwitchGun", false);
                                    anim.SetBool("IsReload", false);

                                    //Flip screen
                                    if (Time.timeScale > 0)
                                    {
                                        // Finger motion scaled by GameSetting.sens moves the aim;
                                        // e.g. a 10-unit drag with sens 1.5 shifts it by 15.
                                        touchpos += t.deltaPosition * GameSetting.sens;

                                        //Check touch pos for UI update
                                        SpotLightRandom.touchPos = touchpos;
                                    }


                                    // Clamped to the 800×480 layout so the crosshair and scope
                                    // stay on screen.
                                    if (touchpos.x > 800)
                                    {
                                        touchpos.x = 800;
                                    }
                                    else if (touchpos.x < 0)
                                    {
                                        touchpos.x = 0;
                                    }

                                    if (touchpos.y > 480)
                                    {
                                        touchpos.y = 480;
                                    }
                                    else if (touchpos.y < 0)
                                    {
                                        touchpos.y = 0;
                                    }

                                    //flip to dir
                                    zoomPos = mainCam.ScreenToWorldPoint(new Vector3(touchpos.x, touchpos.y, mainCam.farClipPlane));
                                    // The zoom camera faces the far-plane point under the aim;
                                    // bullet trails and ragdoll pushes take their direction from
                                    // its rotation, and tempFirePos records this aim as the recoil
                                    // return target.
                                    zoomCam.transform.LookAt(zoomPos);


                                    //read temp pos
                                    tempFirePos = touchpos;
                                    #endregion
                                }
                            }
                        }
                    }
                }
                //************************************************
                i++;
            }
        }


        //lerp crossshair and reset timeRecoil
        if (isFired)
        {
            // With factor 15·dt, at 60 fps each frame closes a quarter of the remaining gap, so
            // the crosshair and the aim drift settle within a few frames.
            crosshairSize = Mathf.Lerp(crosshairSize, 4f, 15 * Time.deltaTime);
            touchpos = Vector2.Lerp(touchpos, tempFirePos, 15 * Time.deltaTime);
            timeRecoil += Time.deltaTime;

            //exception for sub gun 4
            if (UserProfile.currentSubgun == 4 && !anim.GetBool("IsHighGun"))
            {
                // The laser gun's LineRenderer runs from its muzzle to the point stored in hit by
                // the latest raycast.
                LineRenderer laser = playerGun.transform.Find("MuzzleFlash").GetComponent<LineRenderer>();
                Vector3 flashPos = playerGun.transform.Find("MuzzleFlash").position;
                //Muzzle position
                laser.SetPosition(0, flashPos);
                //end of laser position
                laser.SetPosition(1, hit.point);

            }

            // The muzzle flash lasts 0.1 s after a shot; with a reAttack below that, it is hidden
            // only on a later shot that passes this point.
            if (timeRecoil >= 0.1f)
            {
                playerGun.transform.Find("MuzzleFlash").gameObject.SetActive(false);
            }

            // When reAttack elapses the next shot is allowed and the Shoot animation bool is
            // cleared.
            if (timeRecoil >= gunInfo.reAttack)
            {
                //reset time recoil
                timeRecoil = 0;

                //reset recoil
                isFired = false;

                //Fire event
                anim.SetBool("Shoot", false);
            }
        }



        //Time effect
        if (Time.timeScale == 0.5f)
        {
            // Time.deltaTime is scaled, so at 0.5 the 3.5 s threshold takes about 7 real seconds.
            timerTimeScale += Time.deltaTime;

            // Reaching the threshold restores normal speed and resets the timer for the next
            // SandClock.
            if (timerTimeScale >= 3.5f)
            {
                Time.timeScale = 1f;
                timerTimeScale = 0f;
            }
        }
    }

    /// <summary>
    /// Runs after the Animator update, so the GunAndRose value and the Reload state read here
    /// reflect this frame's transitions.
    /// </summary>
    void LateUpdate()
    {
        //Custom reload
        if (anim.GetFloat("GunAndRose") == 0)
        {
            // The active gun follows GunAndRose every frame, which also covers the initial gun
            // that Start left unchosen.
            playerGun.SetActive(false);
            playerGun = leftHand.GetChild(0).gameObject;
            playerGun.SetActive(true);

            // A reload starts only when requested, the magazine is below capacity and reserve ammo
            // remains; otherwise the request stays pending.
            if (customReload && UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] < gunInfo.oneAmmo && UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] > 0)
            {
                anim.SetBool("IsReload", true);
                //Complete reload
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Reload"))
                {
                    // Ammo moves as soon as the Reload state is entered, not when it ends; e.g.
                    // oneAmmo 7, magazine 2, reserve 3: 5 are needed but only 3 remain, so the
                    // magazine becomes 5 and the reserve 0.
                    if (UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] >= gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun])
                    {
                        UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] -= gunInfo.oneAmmo - UserProfile.playerPrigunAmmo[UserProfile.currentPrigun];
                        UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] = gunInfo.oneAmmo;
                    }
                    else
                    {
                        UserProfile.playerPrigunAmmo[UserProfile.currentPrigun] += UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun];
                        UserProfile.playerPrigunAmmoSec[UserProfile.currentPrigun] = 0;
                    }
                    // Clearing IsReload and the request right after the transfer keeps the
                    // transfer to once per reload.
                    anim.SetBool("IsReload", false);
                    customReload = false;
                }
            }
        }
        else
        {
            playerGun.SetActive(false);
            playerGun = rightHand.GetChild(0).gameObject;
            playerGun.SetActive(true);

            if (customReload && UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] < gunInfo.oneAmmo && UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] > 0)
            {
                anim.SetBool("IsReload", true);
                //Complete reload
                if (anim.GetCurrentAnimatorStateInfo(0).IsName("Reload"))
                {
                    if (UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] >= gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun])
                    {
                        UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] -= gunInfo.oneAmmo - UserProfile.playerSubgunAmmo[UserProfile.currentSubgun];
                        UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] = gunInfo.oneAmmo;
                    }
                    else
                    {
                        UserProfile.playerSubgunAmmo[UserProfile.currentSubgun] += UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun];
                        UserProfile.playerSubgunAmmoSec[UserProfile.currentSubgun] = 0;
                    }
                    anim.SetBool("IsReload", false);
                    customReload = false;
                }
            }
        }

        //reloading
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("Reload"))
        {
            // The RELOAD label shows only while the Animator is in the Reload state.
            reloadLabel.SetActive(true);
            customReload = false;
        }
        else
        {
            reloadLabel.SetActive(false);
        }

        //recalculate guninfo
        gunInfo = playerGun.GetComponent<GunInfo>();
        // gunInfo is refreshed after the gun is chosen and published through the static
        // PlayerInfo.guninfo for other scripts.
        PlayerInfo.guninfo = gunInfo;

        //Stop all event when touch is 0
        if (Input.touchCount == 0)
        {
            // With no finger down, the one-shot animator bools are cleared.
            anim.SetBool("IsHE", false);
            anim.SetBool("SwitchGun", false);
            anim.SetBool("IsReload", false);
        }

        //crosshair update
        crossLeft.RelativePosition = new Vector3(touchpos.x + crosshairSize, 480f - touchpos.y - crossLeft.Height / 2);
        // Each arm sits crosshairSize away from the aim point; y is flipped with 480 − y because
        // the crosshair UI measures from the top while touchpos measures from the bottom.
        crossRight.RelativePosition = new Vector3(touchpos.x - crossRight.Width - crosshairSize, 480f - touchpos.y - crossRight.Height / 2);
        crossUp.RelativePosition = new Vector3(touchpos.x + crossUp.Height / 2, 480f - touchpos.y - crossUp.Width - crosshairSize);
        crossDown.RelativePosition = new Vector3(touchpos.x + crossDown.Height / 2, 480f - touchpos.y + crosshairSize);
    }

    /// <summary>
    /// Runs when the app is backgrounded or resumed; only the pause case does anything.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        System.GC.Collect();

        // A pause only opens the pause panel; one already open stays open.
        if (pauseStatus && GameObject.Find("Loading") == null && !gameOverPanel.activeInHierarchy && bombPanel && !bombPanel.activeInHierarchy && !pausePanel.activeInHierarchy)
        {
            // Because pausePanel must be inactive to reach here, the toggle can only open it, so
            // timeScale becomes 0.
            if (!optionPanel.activeInHierarchy)
            {
                pausePanel.SetActive(!pausePanel.activeInHierarchy);
                Time.timeScale = pausePanel.activeInHierarchy ? 0 : 1;
                gameControlPanel.SetActive(!gameControlPanel.activeInHierarchy);
            }
            else
            {
                optionPanel.SetActive(false);
                pausePanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Draws nothing once the player is dead, the kill count reaches KillTime, the mission is won,
    /// the bomb panel is up or the game is paused.
    /// </summary>
    void OnGUI()
    {
        //Check fast kill, end mission, bomb panel show for set visible ui
        if (playerInfo.getHP() > 0 && playerInfo.Killed < playerInfo.KillTime && !PlayerInfo.isWon && !bombPanel.activeInHierarchy && Time.timeScale > 0)
        {
            // The GUI matrix scales the 800×480 layout to the real screen, e.g. factor 2 on a
            // 1600×960 display.
            GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3((float)Screen.width / 800, (float)Screen.height / 480, 1));

            //For Sniper Aim, true only for sniper and high gun
            if (Event.current.type.Equals(EventType.Repaint) && isSniper && anim.GetBool("IsHighGun"))
            {
                //for mini map
                Graphics.DrawTexture(new Rect(touchpos.x - 82.5f, 480 - touchpos.y - 82.5f, 165, 165), MiniMapTexture, MiniMapMaterial);

                // During Repaint only, the mini-map texture and then the scope overlay are drawn
                // into the same 165×165 box centred on the aim (half size 82.5), with y flipped to
                // GUI space.
                GUI.DrawTexture(new Rect(touchpos.x - 82.5f, 480 - touchpos.y - 82.5f, 165, 165), sniperScope);
            }
        }
    }

    void OnDestroy()
    {
        // Logs the removal and forces a garbage collection.
        print("Script was destroyed");

        //For memory test
        System.GC.Collect();
    }

    //Custom bomb
    IEnumerator CreateBomb(Vector2 target)
    {
        //animation
        anim.SetBool("Shoot", false);
        // The throw animation starts before any grenade exists; the target is the aim point copied
        // when the tap began, so swiping during the wait doesn't move it.
        anim.SetBool("IsHE", true);


        // The 0.4 s wait lets the throw animation play before the grenade spawns.
        yield return new WaitForSeconds(0.4f);

        //start throw position
        Vector3 startThrow = player.transform.position;
        // The release point is offset from the player's origin; subtracting −0.5 raises z by 0.5.
        startThrow.x += 0.6f;
        startThrow.y += 1.5f;
        startThrow.z -= -0.5f;

        //Target orgin
        Ray ray = mainCam.ScreenPointToRay(target);

        // When the ray misses nothing is thrown and no counter changes; only IsHE was set.
        if (Physics.Raycast(ray.origin, ray.direction, out hit, mainCam.farClipPlane))
        {
            //Hit point
            Vector3 hitPoint = hit.point;

            //Limit area by player position
            if (hitPoint.z < player.transform.position.z + 3.2f)
            {
                // The landing point is kept at least 3.2 units ahead of the player on z.
                hitPoint.z = player.transform.position.z + 3.2f;
            }

            //Vector to target
            float yDir;
            // The vector is split into a vertical drop yDir and a horizontal distance, from which
            // the launch speed is derived.
            Vector3 rayVect = hitPoint - startThrow;

            //y vector
            yDir = rayVect.y;

            //x,z vector
            rayVect.y = 0f;
            // Random.Range with ints returns 30 to 44 degrees; the direction is then tilted up by
            // that angle, since its y becomes distance·tanθ.
            float distance = rayVect.magnitude;

            //angle
            float changeAngle = Random.Range(30, 45) * Mathf.Deg2Rad;

            //total angle
            rayVect.y = distance * Mathf.Tan(changeAngle);
            // The flat-ground range is corrected by the height difference; e.g. distance 10, θ
            // 30°, yDir −1.5: 10 − 1.5/0.577 ≈ 7.4, and v = √(7.4·9.81/sin 60°) ≈ 9.2.
            distance += yDir / Mathf.Tan(changeAngle);

            //velocity out point
            float vel = Mathf.Sqrt(distance * Physics.gravity.magnitude / Mathf.Sin(2 * changeAngle));

            //object
            GameObject grenade = null;
            // currentSpecialWeapon 0 throws heGren, 1 flashbang, and any other value motolov.
            if (UserProfile.currentSpecialWeapon == 0)
            {
                grenade = Instantiate(heGren, startThrow, player.transform.rotation) as GameObject;
            }
            else if (UserProfile.currentSpecialWeapon == 1)
            {
                grenade = Instantiate(flashbang, startThrow, player.transform.rotation) as GameObject;
            }
            else
            {
                grenade = Instantiate(motolov, startThrow, player.transform.rotation) as GameObject;
            }


            //Add component
            if (!grenade.rigidbody)
            {
                grenade.AddComponent<Rigidbody>();
            }
            // The velocity is set along the elevated direction, adding a Rigidbody first if the
            // prefab lacks one.
            grenade.rigidbody.velocity = vel * rayVect.normalized;

            //Reduce counter
            PlayerInfo.heInGame -= 1;
            // Both grenade counters are clamped at 0 after the decrement, and the thrown bomb adds
            // to playerInfo.Bomb.
            PlayerInfo.heInGame = PlayerInfo.heInGame < 0 ? 0 : PlayerInfo.heInGame;
            UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon] -= 1;
            UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon] = UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon] < 0 ? 0 : UserProfile.playerSpecialWeapons[UserProfile.currentSpecialWeapon];

            //bomb count
            playerInfo.Bomb++;
        }

    }
}
