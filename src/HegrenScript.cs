/*
 * A grenade that, once it has no parent, spins and explodes after 2.5 seconds. HEBumzzz gathers
 * every collider within radius. It damages the player, and kills or disables the first spawned
 * character under any Zone or Spawn Hostage root it hits. It counts the kills, pushes every
 * rigidbody away, spawns the effect and destroys itself. Finally, unless UserProfile.isFirstTime
 * is 0, it sets StoryScript.goTo.
 */
using UnityEngine;

public class HegrenScript : MonoBehaviour
{
    public GameObject effect;
    public GameObject player;
    public GameObject deadBody;
    private float timeToKill;
    /// <summary>
    /// Used both as the OverlapSphere radius and as the explosion-force radius.
    /// </summary>
    private float radius = 5f;
    private float power = 100f;
    private Collider[] colliders;
    private Transform cameraMain;
    /// <summary>
    /// Number of non-hostage targets killed by this blast; at three or more, one kill_3_ByOneHe is
    /// recorded.
    /// </summary>
    private int count;
    // Use this for initialization
    void Start()
    {
        cameraMain = GameObject.FindGameObjectWithTag("MainCamera").transform;
        colliders = Physics.OverlapSphere(transform.position, radius);
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // While parented, the fuse is held: no spin and no countdown until the grenade is
        // detached.
        if (transform.parent != null)
            return;
        timeToKill += Time.deltaTime;
        if (rigidbody)
        {
            transform.rigidbody.AddTorque(20f, 50f, 15f);
        }
        // HEBumzzz destroys the object, and the destroy takes effect at frame end, so the blast
        // fires only once.
        if (timeToKill >= 2.5f)
        {
            HEBumzzz();
        }
    }

    public void HEBumzzz()
    {
        colliders = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider nearbyObject in colliders)
        {
            if (nearbyObject.tag == "Player")
            {
                ShakeCamera.shake = 0.4f;
                // Damage falls with aogiap: 0 gives 15, 1 gives 10, 2 gives 5. Every collider
                // tagged Player inside the sphere applies it once.
                player.GetComponent<PlayerInfo>().subHP(15 - UserProfile.aogiap * 5);
            }
            if (nearbyObject)
            {
                if (nearbyObject.rigidbody)
                {
                    GameObject target = null;
                    // Any collider under such a root resolves to the same target, the first child
                    // of that root's Spawn object.
                    if (nearbyObject.transform.root.name.Contains("Zone") || nearbyObject.transform.root.name == "Spawn Hostage")
                    {
                        target = nearbyObject.transform.root.Find("Spawn").GetChild(0).gameObject;
                    }
                    // A target whose Animator is already off is not killed or counted again, but
                    // its colliders still receive the explosion force below.
                    if (target != null && target.GetComponent<Animator>().enabled)
                    {
                        // With MoveType 5 and not in a ShootArea, the target is swapped for
                        // deadBody; Du(Clone) is detached first so Destroy does not take it too,
                        // and the Animator goes off so the target's other colliders skip it.
                        if (target.GetComponent<Animator>().GetInteger("MoveType") == 5 && !target.GetComponent<Animator>().GetBool("ShootArea"))
                        {
                            target.GetComponent<Animator>().enabled = false;
                            target.transform.Find("Du(Clone)").parent = null;
                            if (deadBody)
                            {
                                Instantiate(deadBody, target.transform.position, target.transform.rotation);
                            }
                            Destroy(target);
                        }
                        else
                        {
                            // In this branch the target stays in the scene: its animation stops,
                            // the ShootArea on its last waypoint has its time reset, hostage
                            // steering stops and DestroyTimer is switched on.
                            target.GetComponent<Animator>().enabled = false;
                            if (target.GetComponent<SeekSteer>() != null)
                            {
                                // This needs a non-empty waypoint array whose last entry carries a
                                // ShootArea.
                                Transform[] waypoints = target.GetComponent<SeekSteer>().waypoints;
                                waypoints[waypoints.Length - 1].gameObject.GetComponent<ShootArea>().ResetTime();
                            }
                            if (target.GetComponent<HostageSeekSteer>() != null)
                            {
                                target.GetComponent<HostageSeekSteer>().enabled = false;
                            }
                            if (target.GetComponent<DestroyTimer>() != null)
                            {
                                target.GetComponent<DestroyTimer>().enabled = true;
                            }
                            Transform hand = null;
                            // Hostages use the hand chain ending in T; every other target uses the
                            // chain ending in P.
                            if (nearbyObject.transform.root.name == "Spawn Hostage")
                            {
                                hand = target.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai T/Xg.Canh Tay1 T/Xg.Canh Tay2 T/Xg.Co Tay T/Xg.Ngon Tay T");
                            }
                            else
                            {
                                hand = target.transform.Find("Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P");
                            }
                            // The hand's first child is taken as the held gun. It gets a Rigidbody
                            // if it has none, is unparented, and is handed to DestroyTimer.
                            if (hand.childCount > 0)
                            {
                                Transform gun = hand.GetChild(0);
                                if (!gun.gameObject.rigidbody)
                                {
                                    gun.gameObject.AddComponent<Rigidbody>();
                                }
                                gun.parent = null;
                                if (target.GetComponent<DestroyTimer>() != null)
                                {
                                    target.GetComponent<DestroyTimer>().gun = gun;
                                }
                            }
                        }
                        // Hostage kills go to KillHostage; all others go to KilledBom and also
                        // raise the local count.
                        if (nearbyObject.transform.root.name == "Spawn Hostage")
                        {
                            player.GetComponent<PlayerInfo>().KillHostage += 1;
                        }
                        else
                        {
                            player.GetComponent<PlayerInfo>().KilledBom += 1;
                            count++;
                        }
                    }
                    // The force reaches every rigidbody in range, target or not, with an upwards
                    // modifier of 6.
                    nearbyObject.rigidbody.AddExplosionForce(power, transform.position, radius, 6f);
                }
            }
        }
        // The effect appears 1.7 units above the grenade and takes the main camera's rotation.
        Vector3 position = transform.position;
        position.y += 1.7f;
        Instantiate(effect, position, cameraMain.rotation);
        // For example, three non-hostage kills in one blast add exactly one to kill_3_ByOneHe.
        if (count >= 3)
        {
            UserProfile.kill_3_ByOneHe += 1;
        }
        // Destroy is deferred to the end of the frame, so the lines after it still run.
        Destroy(gameObject);
        // When isFirstTime is 0 the story flag is left untouched; otherwise StoryScript.goTo is
        // set to true.
        if (UserProfile.isFirstTime == 0)
            return;
        StoryScript.goTo = true;
    }
}
