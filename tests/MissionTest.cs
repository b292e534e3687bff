/*
 * Build lays out a mission scene in a fixed order and keeps the pieces in protected fields that
 * tests assert on. The static helpers add zones and enemies, and queue player input. The player
 * gets a collider, an Animator in Idle with IsHighGun set, a PlayerInfo tied to the game-over
 * panel, and inactive guns under each hand's bone chain. The cameras, a wall, the panels and the
 * crosshair's references and templates follow. Fire, Shoot and Swipe queue touches and run frames
 * to act as the player.
 */
using UnityEngine;

/// <summary>
/// Builds a mission level as its scene would hold it: the player with both hands' guns, the main and
/// zoom cameras, the panels, the crosshair with its prefabs, a wall to aim at, and enemy zones.
/// </summary>
public abstract class MissionTest : GameTest
{
    /// <summary>
    /// These are set by Build and are null until it runs, so tests that read them call Build first.
    /// </summary>
    protected GameObject player, pausePanel, controlPanel, gameOverPanel, optionPanel, bombPanel, mainCam, zoomCam;
    protected PlayerInfo info;
    protected Animator anim;
    protected CrosshairScript crosshair;
    protected GameObject heart, ammo, sandClock, telephony;

    /// <summary>
    /// killTime goes to PlayerInfo.KillTime and playerName names the player object. The level name
    /// is set to Mission before anything is built.
    /// </summary>
    protected void Build(int killTime = 10, string playerName = "Player")
    {
        Application.loadedLevelName = "Mission";
        player = Go(playerName);
        player.tag = "Player";
        Collider(player, 0.5f);
        // Tests read this Animator's current state later to see Win or Lose.
        anim = player.AddComponent<Animator>();
        anim.Play("Idle");
        anim.SetBool("IsHighGun", true);
        gameOverPanel = Panel("Game Over", false);
        info = player.AddComponent<PlayerInfo>();
        info.KillTime = killTime;
        info.gameOverPanel = gameOverPanel;
        // The left hand carries nine guns, the first named AK47, and the right hand six, starting
        // with Glock. Both chains share their first five bones, so Bones reuses them.
        Guns(Bones(player.transform, LeftHand), "AK47", 9);
        Guns(Bones(player.transform, Hand), "Glock", 6);

        mainCam = Go("Main Camera", null, 0, 1.5f, 0);
        mainCam.tag = "MainCamera";
        mainCam.AddComponent<Camera>();
        mainCam.AddComponent<AudioSource>();
        zoomCam = Go("Zoom Camera", null, 0, 1.5f, 0);
        zoomCam.tag = "ZoomCamera";
        zoomCam.AddComponent<Camera>();
        // A sphere of radius 10 sits at z = 40 and at the cameras' height of 1.5, so aiming
        // straight ahead from either camera meets a collider.
        Collider(Go("Wall", null, 0, 1.5f, 40), 10);

        // Only the control panel starts active, matching the in-play state that tests begin from.
        pausePanel = Panel("Pause Panel", false);
        controlPanel = Panel("Game Control", true);
        optionPanel = Panel("Option Panel", false);
        bombPanel = Panel("Bomb Panel", false);
        crosshair = Add<CrosshairScript>("Crosshair");
        crosshair.pausePanel = pausePanel;
        crosshair.gameControlPanel = controlPanel;
        crosshair.gameOverPanel = gameOverPanel;
        crosshair.optionPanel = optionPanel;
        crosshair.bombPanel = bombPanel;
        crosshair.mainCam = mainCam.camera;
        crosshair.zoomCam = zoomCam.camera;
        crosshair.reloadLabel = Add<dfLabel>("Reload").gameObject;
        crosshair.crossLeft = Add<dfSprite>("Left");
        crosshair.crossRight = Add<dfSprite>("Right");
        crosshair.crossUp = Add<dfSprite>("Up");
        crosshair.crossDown = Add<dfSprite>("Down");
        // Each effect the crosshair spawns is an inactive template made by Prefab.
        crosshair.bulletImpact = Prefab("Impact");
        crosshair.blood = Prefab("Blood");
        crosshair.bulletTrailPre = Prefab("Trail");
        crosshair.deadBody = Prefab("Dead Body");
        crosshair.gunTrash = Prefab("Trash");
        crosshair.gunTrash.AddComponent<Rigidbody>();
        crosshair.gunTrash.AddComponent<GunTrashDynamic>();
        crosshair.heGren = Prefab("HE");
        crosshair.heGren.tag = "HE";
        // The HE grenade gets a 0.1 sphere with a Rigidbody, the HE tag, and an inactive Explosion
        // template as its effect.
        Collider(crosshair.heGren, 0.1f, true);
        crosshair.heGren.AddComponent<HegrenScript>().effect = Prefab("Explosion");
        crosshair.flashbang = Prefab("Flash");
        crosshair.flashbang.AddComponent<FlashScript>();
        crosshair.motolov = Prefab("Molotov");
        crosshair.motolov.AddComponent<MolotovScript>();
        // Three fire children go under the Molotov, and only Fire 0 is active.
        for (int i = 0; i < 3; i++) Go("Fire " + i, crosshair.motolov.transform).SetActive(i == 0);
        heart = Element("Heart");
        ammo = Element("Ammo");
        sandClock = Element("SandClock");
        telephony = Element("Telephony");
        // The four pickup templates each carry a 0.5 collider and are listed in this order: heart,
        // ammo, sand clock, telephony.
        crosshair.elements = new[] { heart, ammo, sandClock, telephony };
    }

    /// <summary>
    /// Unlike Prefab, this leaves the choice of active or inactive to the caller.
    /// </summary>
    private static GameObject Panel(string name, bool active)
    {
        GameObject g = Go(name);
        g.SetActive(active);
        return g;
    }

    private static void Guns(Transform hand, string first, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The first gun takes the given name and the rest are named Gun 1, Gun 2 and so on.
            // Every gun has the same stats (40 normal, 100 head, 0.1 reAttack, 8 recoil, 30 ammo),
            // a blank clip and an inactive muzzle flash, and every gun starts inactive.
            GameObject gun = Go(i == 0 ? first : "Gun " + i, hand);
            GunInfo g = gun.AddComponent<GunInfo>();
            g.normalShotDame = 40;
            g.headShotDame = 100;
            g.reAttack = 0.1f;
            g.recoil = 8;
            g.oneAmmo = 30;
            gun.AddComponent<AudioSource>().clip = new AudioClip();
            Go("MuzzleFlash", gun.transform).AddComponent<LineRenderer>().gameObject.SetActive(false);
            gun.SetActive(false);
        }
    }

    private static GameObject Element(string name)
    {
        GameObject g = Prefab(name);
        Collider(g, 0.5f);
        return g;
    }

    /// <summary>A "... Zone" root holding its Spawn; the enemy stands as Spawn's first child.</summary>
    protected static Transform Zone(string name, float x, float z)
    {
        // The root and Spawn are both placed at (x, 0, z). Go sets world positions, so Spawn sits
        // exactly on its parent rather than at twice the offset.
        return Go("Spawn", Go(name, null, x, 0, z).transform, x, 0, z).transform;
    }

    /// <summary>An enemy with a body and a head to hit, its gun in hand, and its shoot area where it stands.</summary>
    protected static GameObject Enemy(Transform parent, float x = 0, float z = 10)
    {
        GameObject e = EnemyBody(parent, x, z);
        e.AddComponent<DestroyTimer>().enabled = false;
        // The shoot area stands at the enemy's own spot and is SeekSteer's only waypoint.
        GameObject area = Go("Shoot Area", null, x, 0, z);
        area.AddComponent<ShootArea>();
        e.AddComponent<SeekSteer>().waypoints = new[] { area.transform };
        return e;
    }

    /// <summary>An enemy as its prefab holds it, before SpawnEnemy adds its steering.</summary>
    protected static GameObject EnemyBody(Transform parent, float x = 0, float z = 10)
    {
        GameObject e = Go("Enemy", parent, x, 0, z);
        e.tag = "Enemy";
        e.AddComponent<Animator>().Play("Walk");
        EnemyInfo enemy = e.AddComponent<EnemyInfo>();
        enemy.HP = 100;
        enemy.dame = 10;
        enemy.reattackTime = 0.5f;
        enemy.timeWaitToAttack = 1;
        enemy.timeToFallBack = 5;
        enemy.deadSound = new[] { new AudioClip() };
        // The Body sphere sits at 1.5, the cameras' height, so a level shot meets it. The smaller
        // 0.25 sphere sits above it at 2.3; both carry Rigidbodies.
        Collider(Go("Body", e.transform, x, 1.5f, z), 0.5f, true);
        Collider(Go("Xg.Co", e.transform, x, 2.3f, z), 0.25f, true);
        // The enemy's gun hangs off the same Hand bone path as the player's right hand and has a
        // MuzzleFlash child.
        Go("MuzzleFlash", Go("Enemy Gun", Bones(e.transform, Hand)).transform);
        return e;
    }

    /// <summary>
    /// This is a stationary touch at (700, 50); Shoot pairs it with frames.
    /// </summary>
    protected static void Fire() { Touch(700, 50, TouchPhase.Stationary); }

    /// <summary>Fires one round and lets the gun recover.</summary>
    protected static void Shoot()
    {
        Fire();
        // 0.2 s is twice the guns' reAttack of 0.1.
        Frames(0.2f);
    }

    /// <summary>Moves the aim by a swipe in an empty part of the screen.</summary>
    protected static void Swipe(float dx, float dy)
    {
        // (300, 300) is taken as empty screen. The Moved phase carries the swipe in deltaPosition,
        // and one frame is run so that it takes effect.
        Touch(300, 300, TouchPhase.Moved, dx, dy);
        FrameLoop.Run();
    }
}
