/*
 * Exercises the combat scripts in the mission scene on the stub engine. Each test may set
 * UserProfile fields, then calls Build, adds or adjusts objects and components, advances time with
 * FrameLoop.Run and Frames, and asserts on objects, components and static counters. Input comes
 * through Touch, Shoot and Fire, and trigger and collision messages are sent by hand with
 * SendMessage. A destroyed object is checked with == null, which the stub's Object equality makes
 * true once it is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests : MissionTest
{
    /// <summary>
    /// Touches (500, 50), lets half a second pass and returns the first active object named after
    /// the prefab plus "(Clone)", or null if no such copy exists.
    /// </summary>
    private GameObject Thrown(string prefab)
    {
        Touch(500, 50);
        Frames(0.5f);
        return GameObject.Find(prefab + "(Clone)");
    }

    [Fact]
    public void AnHeGrenadeHurtsThePlayerShakesTheCameraAndKnocksDownEnemies()
    {
        UserProfile.aogiap = 1;
        Build();
        mainCam.AddComponent<ShakeCamera>();
        // For i = 0, 1 and 2, Zone and Enemy get the pairs (-1, 5), (0, 5) and (1, 5), with zones
        // "Zone 0" to "Zone 2".
        GameObject[] enemies = Enumerable.Range(0, 3).Select(i => Enemy(Zone("Zone " + i, i - 1, 5), i - 1, 5)).ToArray();
        enemies[0].GetComponent<Animator>().SetInteger("MoveType", 5);
        // A child named "Du(Clone)" under the first enemy. After the blast that enemy is gone and
        // this child is expected to have no parent.
        GameObject du = Go("Du(Clone)", enemies[0].transform);
        FrameLoop.Run();
        GameObject he = Thrown("HE");
        Assert.True(he.rigidbody.velocity.z > 0);
        Assert.Equal((2, 2, 1), (PlayerInfo.heInGame, UserProfile.playerSpecialWeapons[0], info.Bomb));
        // Moved to z 4, one unit short of the enemies' z of 5.
        he.transform.position = new Vector3(0, 1, 4);
        Frames(2.5f);
        Assert.True(he == null);
        // Player HP drops from 100 to 90, and all three enemies count in KilledBom.
        Assert.Equal((90, 3, 1), (info.HP, info.KilledBom, UserProfile.kill_3_ByOneHe));
        Assert.True(enemies[0] == null && du.transform.parent == null);
        // Only the first enemy is removed; the other two remain with their Animator off.
        Assert.All(enemies.Skip(1), e => Assert.False(e.GetComponent<Animator>().enabled));
        Assert.True(GameObject.Find("Explosion(Clone)") && StoryScript.goTo);
        // The shake moves the camera's y off its resting 1.5. Half a second later the shake is
        // back to 0 and y is back to 1.5.
        Assert.True(ShakeCamera.shake > 0 && mainCam.transform.position.y != 1.5f);
        Frames(0.5f);
        Assert.Equal((0f, 1.5f), (ShakeCamera.shake, mainCam.transform.position.y));
    }

    [Fact]
    public void AShotGrenadeGoesOffAtOnceAndNoStockThrowsNothing()
    {
        // A stock of one: the second Thrown finds no copy, and info.Bomb stays at 1.
        UserProfile.playerSpecialWeapons[0] = 1;
        Build();
        FrameLoop.Run();
        GameObject he = Thrown("HE");
        // Held still at z 20, so only the Shoot call, with no frames run after it, removes the
        // grenade.
        he.transform.position = new Vector3(0, 1.5f, 20);
        he.rigidbody.velocity = Vector3.zero;
        Shoot();
        Assert.True(he == null);
        Assert.Null(Thrown("HE"));
        Assert.Equal(1, info.Bomb);
    }

    [Fact]
    public void AFlashBlindsTheEnemiesUntilItFades()
    {
        // A currentSpecialWeapon of 1 makes the thrown copy a "Flash"; in the next test, 2 makes
        // it a "Molotov".
        UserProfile.currentSpecialWeapon = 1;
        Build();
        Light sun = Add<Light>("Directional light");
        Animator enemy = Enemy(Zone("A Zone", 0, 10)).GetComponent<Animator>();
        FrameLoop.Run();
        GameObject flash = Thrown("Flash");
        // About 2.95 s after the touch, counting Thrown's half second, the light is above 1.5 and
        // BiMu is set. One second later both are back to 1 and false.
        Frames(2.45f);
        Assert.True(sun.intensity > 1.5f && enemy.GetBool("BiMu"));
        Frames(1);
        Assert.True(flash == null);
        Assert.Equal((1f, false), (sun.intensity, enemy.GetBool("BiMu")));
    }

    [Fact]
    public void AMolotovLitByACollisionBurnsEnemiesInside()
    {
        UserProfile.currentSpecialWeapon = 2;
        Build();
        GameObject enemy = Enemy(Zone("A Zone", 0, 10));
        enemy.GetComponent<EnemyInfo>().HP = 5;
        FrameLoop.Run();
        GameObject molotov = Thrown("Molotov");
        // The collision message alone swaps the children: child 0 turns off, and children 1 and 2
        // turn on, with no frame run.
        molotov.SendMessage("OnCollisionEnter", new Collision());
        Assert.Equal((false, true, true), (molotov.transform.GetChild(0).gameObject.activeSelf, molotov.transform.GetChild(1).gameObject.activeSelf, molotov.transform.GetChild(2).gameObject.activeSelf));
        SphereCollider body = enemy.transform.Find("Body").GetComponent<SphereCollider>();
        // Each round sends one OnTriggerStay with the enemy's body and runs the loop once. HP goes
        // from 5 to 3 by i = 55 and to -1 after 160 rounds, which counts one KilledBom.
        for (int i = 0; i < 160; i++)
        {
            molotov.SendMessage("OnTriggerStay", body);
            FrameLoop.Run();
            if (i == 55) Assert.Equal(3, enemy.GetComponent<EnemyInfo>().HP);
        }
        Assert.Equal((-1, 1), (enemy.GetComponent<EnemyInfo>().HP, info.KilledBom));
        Assert.False(enemy.GetComponent<Animator>().enabled);
        Frames(7);
        Assert.True(molotov == null);
    }

    [Fact]
    public void EnemiesComeAttackFallBackAndTheNextAttacksAgain()
    {
        UserProfile.aogiap = 1;
        Build();
        Transform wp = Go("Waypoint", null, 0, 0, 20).transform;
        GameObject area = Go("Shoot Area", null, 0, 0, 10);
        area.AddComponent<ShootArea>();
        SpawnEnemy spawn = Zone("A Zone", 0, 30).gameObject.AddComponent<SpawnEnemy>();
        spawn.timeCreateEnemy = 1;
        spawn.moveType = new[] { 0 };
        spawn.enemyPrefab = new[] { EnemyBody(null) };
        // Deactivated so the template itself stays inert; the stub's Instantiate activates each
        // copy, so spawned enemies still run.
        spawn.enemyPrefab[0].SetActive(false);
        spawn.waypoints = new[] { wp, area.transform };
        for (int round = 1; round <= 2; round++)
        {
            Frames(28, 0.05f);
            GameObject enemy = spawn.transform.GetChild(0).gameObject;
            // Precision 1 compares to one decimal place, so the enemy stands at the shoot area's z
            // of 10.
            Assert.Equal(10, enemy.transform.position.z, 1);
            area.SendMessage("OnTriggerEnter", enemy.transform.Find("Body").GetComponent<SphereCollider>());
            Frames(1.1f);
            // Each attack costs 7: round 1 expects 93 and round 2 expects 86.
            Assert.Equal(100 - 7 * round, info.HP);
            Assert.True(enemy.GetComponent<Animator>().GetBool("IsAttack"));
            Frames(8, 0.05f);
            Assert.True(enemy == null);
            // Resetting to the expected value discards any damage taken while the enemy falls
            // back, so round 2 is measured from 93.
            info.HP = 100 - 7 * round;
        }
    }

    [Fact]
    public void AnEnemyWithoutAGunLobsItsGrenadeAndLeaves()
    {
        Build();
        GameObject enemy = Enemy(Zone("A Zone", 0, 10));
        Transform grenade = enemy.transform.Find(Hand).GetChild(0);
        FrameLoop.Run();
        // Enters the enemy's first waypoint by hand. 1.5 s later the grenade is off the hand,
        // tagged "HE" and moving toward negative z, HP is still 100, and the enemy is gone.
        enemy.GetComponent<SeekSteer>().waypoints[0].gameObject.SendMessage("OnTriggerEnter", enemy.transform.Find("Body").GetComponent<SphereCollider>());
        Frames(1.5f);
        Assert.Equal((null, "HE", 100), (grenade.parent, grenade.tag, info.HP));
        Assert.True(grenade.rigidbody.velocity.z < 0);
        Assert.True(enemy == null);
    }

    [Fact]
    public void NoEnemyComesWhileThePlayerIsDead()
    {
        Build();
        SpawnEnemy spawn = Zone("A Zone", 0, 30).gameObject.AddComponent<SpawnEnemy>();
        spawn.enemyPrefab = new[] { Prefab("Enemy") };
        spawn.timeCreateEnemy = 0.5f;
        FrameLoop.Run();
        // With HP at 0, the spawner (timeCreateEnemy 0.5) makes no child during a full second.
        info.HP = 0;
        Frames(1);
        Assert.Equal(0, spawn.transform.childCount);
    }

    [Fact]
    public void ADeadEnemyFallsShowsItsSpiritAndGoes()
    {
        Build();
        GameObject enemy = Enemy(Zone("A Zone", 0, 10));
        enemy.AddComponent<GhostCreater>();
        // A hidden "Spirit" on the chest bone chain. At 2.9 s after death it is still hidden while
        // Animator and SeekSteer are off; by 3.1 s it shows, and by 5.1 s the enemy is destroyed.
        GameObject spirit = Go("Spirit", Bones(enemy.transform, "Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Bung/Ctrl Xg Nguc"));
        spirit.SetActive(false);
        FrameLoop.Run();
        enemy.GetComponent<EnemyInfo>().HP = 0;
        Frames(2.9f);
        Assert.False(enemy.GetComponent<Animator>().enabled || enemy.GetComponent<SeekSteer>().enabled || spirit.activeSelf);
        Frames(0.2f);
        Assert.True(spirit.activeSelf);
        Frames(2);
        Assert.True(enemy == null);
    }

    [Fact]
    public void AParachuteEnemyDropsItsParachuteAtTheShootArea()
    {
        Build();
        SpawnEnemy spawn = Zone("A Zone", 0, 10).gameObject.AddComponent<SpawnEnemy>();
        spawn.moveType = new[] { 5 };
        spawn.enemyPrefab = new[] { EnemyBody(null) };
        spawn.enemyPrefab[0].SetActive(false);
        spawn.du = Prefab("Du");
        spawn.du.AddComponent<Renderer>();
        spawn.du.AddComponent<FollowDu>();
        GameObject area = Go("Shoot Area", null, 0, 0, 10);
        area.AddComponent<ShootArea>();
        spawn.waypoints = new[] { area.transform };
        FrameLoop.Run();
        GameObject enemy = spawn.transform.GetChild(0).gameObject;
        GameObject du = enemy.transform.Find("Du(Clone)").gameObject;
        Assert.Equal("Enemy Du(Clone)", enemy.name);
        area.SendMessage("OnTriggerEnter", enemy.transform.Find("Body").GetComponent<SphereCollider>());
        // Detached by the trigger message alone, with no frame run, and destroyed within 3 s.
        Assert.Null(du.transform.parent);
        Frames(3);
        Assert.True(du == null);
    }

    [Fact]
    public void FlashesFlickerAndHideAndCasingsGo()
    {
        Build();
        GameObject flash = player.transform.Find(LeftHand).GetChild(0).Find("MuzzleFlash").gameObject;
        flash.AddComponent<MuzzleFlashAnimate>();
        FrameLoop.Run();
        Fire();
        // 0.04 s after firing, the flash is on with x scale at least 0.5, and a "Trash(Clone)"
        // moves with x velocity between 60 and 80.
        Frames(0.04f);
        Assert.True(flash.activeSelf && flash.transform.localScale.x >= 0.5f);
        Assert.InRange(GameObject.Find("Trash(Clone)").rigidbody.velocity.x, 60, 80);
        anim.Play("Shoot");
        // After the Shoot animation and 0.8 s, the flash is hidden and the casing copy is gone.
        Frames(0.8f);
        Assert.False(flash.activeSelf);
        Assert.Null(GameObject.Find("Trash(Clone)"));
    }

    [Fact]
    public void TheCallBringsTwoTeammatesWhoShootAndGo()
    {
        // With the player named "Ghost", the touch at (750, 260) brings the team; in the last test
        // the default player needs a telephone.
        Build(playerName: "Ghost");
        GameObject enemy = Enemy(Zone("A Zone", 0, 10));
        TeamManagerScript team = Add<TeamManagerScript>("TeamManager");
        GameObject mate = Prefab("Mate");
        mate.AddComponent<Animator>();
        mate.AddComponent<TeamAI>().blood = Prefab("Blood");
        GameObject gun = Go("Gun", Bones(mate.transform, Hand));
        Go("Barrel", gun.transform);
        Go("Flash", gun.transform);
        team.teamList = Enumerable.Repeat(mate, 5).ToArray();
        FrameLoop.Run();
        Touch(750, 260);
        Frames(1);
        // GameObject.Find returns only the first match, so all "Untagged" objects are filtered by
        // name to count the copies.
        GameObject[] mates = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Mate(Clone)").ToArray();
        Assert.Equal(2, mates.Length);
        Assert.All(mates, m => Assert.True(m.transform.position.z > -1.5f && System.Math.Abs(m.transform.position.x) == 1.5f));
        Frames(7);
        // Shooting brings the enemy's HP to 95 or lower, in steps that leave it a multiple of 5.
        Assert.True(enemy.GetComponent<EnemyInfo>().HP <= 95 && enemy.GetComponent<EnemyInfo>().HP % 5 == 0);
        Frames(9);
        Assert.All(mates, m => Assert.True(m == null));
    }

    [Fact]
    public void ATelephoneCallsTheTeamForAnyPlayer()
    {
        Build();
        Add<TeamManagerScript>("TeamManager").teamList = new[] { Prefab("Mate") };
        FrameLoop.Run();
        Touch(750, 260);
        FrameLoop.Run();
        // The same touch leaves haveTeam false for the default player; shooting a telephony copy
        // placed at z 8 sets it to true.
        Assert.False(GameObject.Find("TeamManager").GetComponent<TeamManagerScript>().haveTeam);
        Object.Instantiate(telephony, new Vector3(0, 1.5f, 8), Quaternion.identity);
        Shoot();
        Assert.True(GameObject.Find("TeamManager").GetComponent<TeamManagerScript>().haveTeam);
    }
}
