/*
 * Drives LevelManager, the camera scripts and Movement through Engine.Step, then checks which
 * scenes were loaded, the camera's position and a player's velocity. Each load unloads every
 * object and reaches SceneLoaded, which the constructor records into loaded. A script acts only
 * after a Step has run its Start, so most tests step both before and after the change they make.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : Level
{
    readonly List<int> loaded = new List<int>();

    /// <summary>
    /// The base Level() runs first and clears SceneLoaded in Reset, so this subscription lasts
    /// through the test.
    /// </summary>
    public LevelTests() => Engine.SceneLoaded += loaded.Add;

    static LevelManager Manager(bool oneHuracan = true)
    {
        var manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        manager.GMOneHuracan = oneHuracan;
        return manager;
    }

    [Fact]
    public void LevelManagerKeysLoadTheNextThisAndThePreviousLevel()
    {
        // A load unloads the manager, so a new one is made in each loaded scene; the next Step
        // starts it and it reads the key.
        Engine.SceneLoaded += index => Manager();
        SceneManager.LoadScene(1);
        Engine.Step();
        foreach (var key in new[] { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3 })
        {
            Engine.Press(key);
            Engine.Step();
        }
        // Scene 1 is loaded by hand, then Alpha1 goes to the next (2), Alpha2 reloads the current
        // one (2) and Alpha3 goes back (1).
        Assert.Equal(new[] { 1, 2, 2, 1 }, loaded);
    }

    void LoadsTheNextLevelOnceOnlyOneIsLeft(GameObject second)
    {
        Engine.Step();
        Object.Destroy(second);
        // Destroy is carried out at the end of this frame, after the manager's Update has still
        // counted two, so nothing loads yet.
        Engine.Step();
        Assert.Empty(loaded);
        Engine.Step();
        // This frame sees one left and asks for scene 1, which is loaded at the end of the same
        // frame.
        Assert.Equal(new[] { 1 }, loaded);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LevelManagerLoadsTheNextLevelWhenOnePlayerIsLeft()
    {
        Body("One", tag: "Player");
        var two = Body("Two", tag: "Player");
        Manager();
        LoadsTheNextLevelOnceOnlyOneIsLeft(two);
    }

    [Fact]
    public void RaceLoadsTheNextLevelOnceTheObjectiveRecordsAContact()
    {
        var objective = Body("Objective", tag: "ObjectiveHuracan").AddComponent<OnContactDestroy>();
        (objective.ExcludedTags, objective.positionCamObj) = (new[] { "Player" }, objective.gameObject);
        Manager(false).GMRace = true;
        Engine.Step();
        Assert.Empty(loaded);
        // The Player tag is excluded, so the objective only records the contact, and the next
        // frame's Update loads the level.
        objective.gameObject.SendMessage("OnTriggerEnter2D", Body("One", tag: "Player").GetComponent<Collider2D>());
        Engine.Step();
        Assert.Equal(new[] { 1 }, loaded);
    }

    [Fact]
    public void SeveralHurricanesLoadsTheNextLevelWhenOneHurricaneIsLeft()
    {
        var owner = Body("Owner", tag: "Player");
        var one = Body("One", tag: "Huracan");
        one.AddComponent<Health>().Owner = owner;
        var two = Body("Two", tag: "Huracan");
        two.AddComponent<Health>().Owner = owner;
        // GMOneHuracan is off, so the hurricane count alone decides the load.
        Manager(false).GMSeveralHuracan = true;
        LoadsTheNextLevelOnceOnlyOneIsLeft(two);
    }

    [Fact]
    public void QuitTellsTheHost()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Manager().Quit();
        Assert.True(quit);
    }

    [Fact]
    public void MoveCameraSlidesRightByDesplazamientoASecond()
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<MoveCamera>().desplazamiento = 2f;
        Engine.Step(0.5f);
        Engine.Step(0.25f);
        // 2 units a second over frames of 0.5 s and 0.25 s gives 1.0 + 0.5 = 1.5.
        Assert.Equal(1.5f, camera.transform.position.x, 4);
    }

    [Fact]
    public void ShakeZStepsUpUntilTheCountReachesOneThenBackAndForth()
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<ShakeZ>().factor_crecimiento = 0.5f;
        var z = new List<float>();
        for (int i = 0; i < 5; i++)
        {
            Engine.Step();
            // Rounded because float sums such as 0.1 + 0.1 miss the exact values.
            z.Add((float)System.Math.Round(camera.transform.position.z, 4));
        }
        // z climbs to 0.2 over the first two 0.1 s frames, then goes back and forth between 0.1
        // and 0.2.
        Assert.Equal(new[] { 0.1f, 0.2f, 0.1f, 0.2f, 0.1f }, z);
    }

    [Fact]
    public void MovementAddsSpeedOnHeldAxesUntilAWallIsTouched()
    {
        var player = Body("Player");
        var move = player.AddComponent<Movement>();
        (move.control, move.anim, move.right) = ("WADS", player.AddComponent<Animator>(), Body("Wall").GetComponent<Collider2D>());
        Engine.Step();
        // With no key held the direction is 5.
        Assert.Equal(5, move.anim.GetInteger("Direction"));

        Engine.Press(KeyCode.D);
        Engine.Step();
        // Release is never called, so D stays held across frames.
        Engine.Step();
        Assert.Equal(1, move.anim.GetInteger("Direction"));
        Engine.Press(KeyCode.W);
        Engine.Step();
        // D held for three frames adds 1.2 each, giving 3.6; W joins for one frame, giving 1.2,
        // and the direction becomes 3.
        Near(new Vector2(3.6f, 1.2f), Velocity(player));
        Assert.Equal(3, move.anim.GetInteger("Direction"));

        player.SendMessage("OnCollisionEnter2D", new Collision2D(move.right.gameObject));
        Engine.Step();
        // While the right wall is touched, x stops growing but y still grows.
        Near(new Vector2(3.6f, 2.4f), Velocity(player));
        player.SendMessage("OnCollisionExit2D", new Collision2D(move.right.gameObject));
        Engine.Step();
        // Once the wall is left, both axes grow by 1.2 again.
        Near(new Vector2(4.8f, 3.6f), Velocity(player));
    }
}
