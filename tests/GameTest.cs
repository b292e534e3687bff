/*
 * Gives every test a fresh start and small builders for scene objects. xUnit makes a new instance
 * of the test class for each test, so the constructor's resets run before each one. Go, Add,
 * Prefab, Bones and Collider place objects in the scene. Frames, Click, Touch and Escape drive the
 * game: they advance frames, call a click handler with a newly made button, or add a touch or key
 * to Input's lists.
 */
using System;
using UnityEngine;

/// <summary>
/// Puts the engine, the saved data and the game's statics back as a fresh start, and builds the
/// objects a level would hold.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// Bones walks this slash-separated bone path from a root. It matches LeftHand except for the
    /// final letter of its last five names.
    /// </summary>
    protected const string Hand = "Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai P/Xg.Canh Tay1 P/Xg.Canh Tay2 P/Xg.Co Tay P/Xg.Ngon Tay P";
    protected const string LeftHand = "Ctrl Center/Ctrl Xg Bung Center/Ctrl Xg Chau/Xg.Bung/Xg.Long Nguc/Xg.Ba Vai T/Xg.Canh Tay1 T/Xg.Canh Tay2 T/Xg.Co Tay T/Xg.Ngon Tay T";

    protected GameTest()
    {
        FrameLoop.Reset();
        // PlayerPrefs is emptied and saved before GameSetting.Init and UserProfile.Init run, so
        // both start from no saved values rather than from what an earlier test stored.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        GameSetting.Init();
        UserProfile.Init();
        // Statics outlive the test object, so they are put back by hand here; otherwise one test's
        // values would reach the next.
        Language.isEnglish = true;
        Language.ChangeLangToEn();
        ButtonTextChange.isVibrate = true;
        BackButtonProcessing.showQuit = false;
        StoryScript.goTo = false;
        LabelDescription.charIndex = 0;
        Bomb.randomString = string.Empty;
        Bomb.inputString = string.Empty;
        MovementLongMap.speed = 0.1f;
        Handheld.vibrations = 0;
        GoogleAnalytics.screens.Clear();
    }

    /// <summary>
    /// The parent is set before the position, so x, y and z are world coordinates even under a
    /// moved parent.
    /// </summary>
    protected static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Go(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// The object is left inactive, as prefab templates are, so tests can hand it to fields that
    /// expect a prefab.
    /// </summary>
    protected static GameObject Prefab(string name)
    {
        GameObject g = Go(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>Makes the chain of bones the path names, and returns the last.</summary>
    protected static Transform Bones(Transform root, string path)
    {
        // Each name is looked up under the current node and made only if it is missing. For
        // example, Hand and LeftHand share their first five names, so building both gives one
        // chain that forks at the sixth bone.
        foreach (string part in path.Split('/'))
            root = root.Find(part) ?? Go(part, root).transform;
        return root;
    }

    protected static SphereCollider Collider(GameObject g, float radius, bool body = false)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        // With body true a Rigidbody is added as well, as MissionTest does for the grenade and the
        // enemy hit parts.
        if (body) g.AddComponent<Rigidbody>();
        return c;
    }

    protected static void Frames(float seconds, float frame = 0.02f) { FrameLoop.Run(seconds, frame); }

    /// <summary>A click on the control of that name reaching the handler.</summary>
    protected static void Click(Action<dfControl, dfMouseEventArgs> handler, string name)
    {
        // Each call makes a new dfButton named after the control and passes it as the sender and
        // as the event source, so the handler receives a control carrying that name.
        dfButton button = Add<dfButton>(name);
        handler(button, new dfMouseEventArgs(button));
    }

    protected static void Touch(float x, float y, TouchPhase phase = TouchPhase.Began, float dx = 0, float dy = 0)
    {
        // The touch is only added to Input.touches with tapCount 1; tests run frames afterwards so
        // that it is seen.
        Input.touches.Add(new UnityEngine.Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase, tapCount = 1 });
    }

    protected static void Escape() { Input.keysUp.Add(KeyCode.Escape); }
}
