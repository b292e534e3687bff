/*
 * Exercises the mission scene's shooting loop end to end. Each test calls Build, optionally adds
 * enemies, hostages, targets or pickups, then drives input through Swipe, Touch, Shoot and Escape.
 * It advances the game with FrameLoop.Run or Frames and asserts on static state in UserProfile,
 * PlayerInfo and Time, and on the player's info, animator, crosshair and panels. Static settings
 * such as GameSetting.sens are assigned before Build.
 */
using UnityEngine;
using Xunit;

public class ShootingTests : MissionTest
{
    [Fact]
    public void FireHurtsKillsAndCountsTheEnemy()
    {
        // Build comes first so that Enemy and Zone have a mission to add to.
        Build();
        GameObject enemy = Enemy(Zone("A Zone", 0, 10));
        Transform gun = enemy.transform.Find(Hand).GetChild(0);
        FrameLoop.Run();
        // The starting loadout is 30 rounds in the magazine and 60 spare, checked only after a
        // frame has run.
        Assert.Equal((30, 60), (UserProfile.playerPrigunAmmo[0], UserProfile.playerPrigunAmmoSec[0]));
        Shoot();
        // One body hit removes one round and takes the enemy from 100 to 60 HP, so a hit does 40
        // damage. ShootedAcc counts it as a hit.
        Assert.Equal((29, 60, 1), (UserProfile.playerPrigunAmmo[0], enemy.GetComponent<EnemyInfo>().HP, info.ShootedAcc));
        Swipe(0, 33);
        enemy.GetComponent<Animator>().Play("Bi Mu");
        // The second shot comes after a 33-unit upward swipe and the "Bi Mu" state. It must count
        // as a kill and as a head shot, and bump both the kill_AK47 and kill_FL totals.
        Shoot();
        Assert.Equal((1, 1, 1, 1), (info.KilledGun, info.HeadShot, UserProfile.kill_AK47, UserProfile.kill_FL));
        Assert.False(enemy.GetComponent<Animator>().enabled);
        Assert.True(enemy.GetComponent<DestroyTimer>().enabled);
        // On death the gun is detached from the hand, so it survives as a separate object until
        // its own removal.
        Assert.Null(gun.parent);
        // After Frames(5.1f) both the body and the dropped gun are destroyed, compared through
        // Unity's null check.
        Frames(5.1f);
        Assert.True(enemy == null && gun == null);
    }

    [Fact]
    public void SwipeMovesTheAimOnScreenOnly()
    {
        GameSetting.sens = 2;
        Build();
        FrameLoop.Run();
        Swipe(30, 0);
        // With sens 2, a 30-unit swipe moves the crosshair 60, giving 400 + 60 + 4 = 464.
        Assert.Equal(400 + 60 + 4, crosshair.crossLeft.RelativePosition.x, 1);
        Swipe(1000, -1000);
        // A swipe far past the edge leaves the crosshair at 804 and 484, so the aim is bounded.
        Assert.Equal((800 + 4, 480 - 0), (crosshair.crossLeft.RelativePosition.x, crosshair.crossDown.RelativePosition.y - 4));
        Swipe(-200, 120);
        Shoot();
        Assert.NotNull(GameObject.Find("Impact(Clone)"));
        GameObject target = Go("Target", null, 0, 1.5f, 20);
        target.tag = "Bia";
        Collider(target, 1);
        Shoot();
        // A collider tagged "Bia" is destroyed by one shot and counts toward KilledGun.
        Assert.True(target == null && info.KilledGun == 1);
    }

    [Fact]
    public void WithNoAmmoNothingFires()
    {
        UserProfile.playerPrigunAmmoSec[0] = 0;
        Build();
        GameObject enemy = Enemy(Zone("A Zone", 0, 10));
        FrameLoop.Run();
        Shoot();
        // With no spare rounds, Shoot registers no shot and the enemy keeps all 100 HP.
        Assert.Equal((0, 100), (info.Shooted, enemy.GetComponent<EnemyInfo>().HP));
    }

    [Fact]
    public void ShootingAHostageCountsIt()
    {
        Build();
        GameObject hostage = Go("Hostage", Go("Spawn", Go("Spawn Hostage").transform).transform, 0, 0, 10);
        hostage.tag = "Hostage";
        hostage.AddComponent<Animator>();
        hostage.AddComponent<DestroyTimer>().enabled = false;
        Collider(Go("Body", hostage.transform, 0, 1.5f, 10), 0.5f);
        Go("Bag", Bones(hostage.transform, LeftHand));
        FrameLoop.Run();
        Shoot();
        // Hitting the hostage raises KillHostage but not KilledGun.
        Assert.Equal((1, 0), (info.KillHostage, info.KilledGun));
        Assert.True(hostage.GetComponent<DestroyTimer>().enabled);
    }

    [Fact]
    public void ReloadAndSwitchUseTheGunInHand()
    {
        Build();
        FrameLoop.Run();
        Shoot();
        Touch(750, 180);
        FrameLoop.Run();
        Assert.True(anim.GetBool("IsReload"));
        anim.Play("Reload");
        FrameLoop.Run();
        // The reload moves just the one spent round, 29 + 1 = 30, leaving 59 spare. It takes
        // effect only after the "Reload" state has run a frame.
        Assert.Equal((30, 59), (UserProfile.playerPrigunAmmo[0], UserProfile.playerPrigunAmmoSec[0]));
        anim.Play("Idle");
        Touch(600, 50);
        FrameLoop.Run();
        Assert.Equal((false, "Glock"), (anim.GetBool("IsHighGun"), PlayerInfo.guninfo.name));
        Shoot();
        // After switching to the Glock, shooting draws from playerSubgunAmmo (30 to 29) and leaves
        // the primary magazine at 30.
        Assert.Equal((30, 29), (UserProfile.playerPrigunAmmo[0], UserProfile.playerSubgunAmmo[0]));
    }

    [Fact]
    public void EscapeTogglesThePausePanelAndAnApplicationPauseOpensIt()
    {
        Build();
        FrameLoop.Run();
        Escape();
        FrameLoop.Run();
        Assert.Equal((true, false, 0f), (pausePanel.activeSelf, controlPanel.activeSelf, Time.timeScale));
        Escape();
        FrameLoop.Run();
        Assert.Equal((false, true, 1f), (pausePanel.activeSelf, controlPanel.activeSelf, Time.timeScale));
        crosshair.gameObject.SendMessage("OnApplicationPause", true);
        Assert.True(pausePanel.activeSelf);
        crosshair.gameObject.SendMessage("OnApplicationPause", false);
        // A false then a true pause message leaves the panel open with time stopped.
        crosshair.gameObject.SendMessage("OnApplicationPause", true);
        Assert.Equal((true, 0f), (pausePanel.activeSelf, Time.timeScale));
        pausePanel.SetActive(false);
        optionPanel.SetActive(true);
        Escape();
        FrameLoop.Run();
        // Escape from the option panel goes back to the pause panel instead of resuming.
        Assert.Equal((true, false), (pausePanel.activeSelf, optionPanel.activeSelf));
    }

    [Fact]
    public void TheMissionEndsWithWinOrLoseAndTheCrosshairGoes()
    {
        Build(killTime: 1);
        // At 40 HP one 40-damage hit kills, which meets the kill target of 1.
        Enemy(Zone("A Zone", 0, 10)).GetComponent<EnemyInfo>().HP = 40;
        FrameLoop.Run();
        Shoot();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Win"));
        Assert.True(gameOverPanel.activeSelf && PlayerInfo.isWon);
        Assert.True(crosshair == null);
    }

    [Fact]
    public void PlayerDeathLosesOnce()
    {
        GameSetting.vibrate = 0;
        Build();
        FrameLoop.Run();
        info.subHP(150);
        Assert.Equal((0, 0), (info.getHP(), Handheld.vibrations));
        // The Lose state and game-over panel are checked only after Frames(0.1f).
        Frames(0.1f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Lose") && gameOverPanel.activeSelf);
        Assert.True(crosshair == null);
        info.KilledGun = 20;
        FrameLoop.Run();
        // Raising KilledGun after the loss must not move the animator off Lose.
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Lose"));
    }

    [Fact]
    public void PickupsFromBirdsHelpThePlayer()
    {
        Build();
        ElementManager birds = Add<ElementManager>("Birds");
        birds.transform.position = new Vector3(0, 1.5f, 8);
        birds.bird = Prefab("CHIM");
        Collider(birds.bird, 0.5f);
        Bomb.randomString = "123456";
        Frames(16, 0.1f);
        Assert.Null(GameObject.Find("CHIM(Clone)"));
        Bomb.randomString = string.Empty;
        Frames(32, 0.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "CHIM(Clone)");
        Shoot();
        Assert.Null(GameObject.Find("CHIM(Clone)"));
        Assert.Contains(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name.EndsWith("(Clone)") && g.transform.position.z == 8);
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Untagged"))
            if (g.name.EndsWith("(Clone)")) Object.Destroy(g);
        FrameLoop.Run();

        Object.Instantiate(heart, new Vector3(0, 1.5f, 8), Quaternion.identity);
        Shoot();
        Object.Instantiate(ammo, new Vector3(0, 1.5f, 8), Quaternion.identity);
        Shoot();
        // After the heart and ammo pickups, HP is 115 and spare ammo is 60 + 30 = 90.
        Assert.Equal((115, 90), (info.HP, UserProfile.playerPrigunAmmoSec[0]));
        Object.Instantiate(sandClock, new Vector3(0, 1.5f, 8), Quaternion.identity);
        Shoot();
        Assert.Equal(0.5f, Time.timeScale);
        Frames(6.6f);
        Assert.Equal(0.5f, Time.timeScale);
        Frames(0.4f);
        // The slowdown to 0.5 still holds after Frames(6.6f) and is gone after a further
        // Frames(0.4f).
        Assert.Equal(1f, Time.timeScale);
    }
}
