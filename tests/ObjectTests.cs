/*
 * Exercises the object scripts one at a time on bodies made by Level.Body: bouncing, a random
 * start velocity, grabbing and throwing, damage, spawning, and the kill and respawn zones. Engine
 * detects no contacts, so they are sent by hand with SendMessage. Engine.Step runs Start before
 * the first contact and carries out destroys at the end of the frame. Zone builds an
 * OnContactDestroy that spares the Box tag, and Enter sends a body into it.
 */
using UnityEngine;
using Xunit;

public class ObjectTests : Level
{
    [Fact]
    public void BounzableSurfaceReflectsAboutItsRightAxisAtPowerLoss()
    {
        var wall = new GameObject("Wall");
        // The wall's right axis points straight up, so it is the normal for the reflection.
        wall.transform.right = new Vector3(0f, 1f, 0f);
        wall.AddComponent<BounzableSurface>().ExcludedTags = new[] { "Huracan" };
        var ball = Body("Ball");
        var huracan = Body("Huracan", tag: "Huracan");
        ball.GetComponent<Rigidbody2D>().velocity = huracan.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 4f);

        wall.SendMessage("OnCollisionEnter2D", new Collision2D(ball));
        wall.SendMessage("OnCollisionEnter2D", new Collision2D(huracan));

        // (3, 4) reflected about (0, 1) is (3, -4), and the expected (1.5, -2) is half of that;
        // the Huracan tag is excluded, so its velocity stays as it was.
        Near(new Vector2(1.5f, -2f), Velocity(ball));
        Near(new Vector2(3f, 4f), Velocity(huracan));
    }

    [Fact]
    public void ErraticMovementStartsWithinVelocityRange()
    {
        var rock = Body("Rock");
        rock.AddComponent<ErraticMovement>().VelocityRange = 2f;
        // The velocity is expected to be set in Start, so one frame is enough.
        Engine.Step();
        var v = Velocity(rock);
        Assert.InRange(v.x, -2f, 2f);
        Assert.InRange(v.y, -2f, 2f);
        Assert.NotEqual(Vector2.zero, v);
    }

    [Fact]
    public void GrabThrowGrabsCarriesAndThrowsATaggedBody()
    {
        var player = Body("Player");
        var sound = player.AddComponent<AudioSource>();
        var grab = player.AddComponent<GrabThrow>();
        (grab.Control, grab.GrababbleObjects, grab.throwSound) = ("ENTER", new[] { "Box" }, new AudioClip());
        var box = Body("Box", tag: "Box");
        // Runs GrabThrow's Start before any key is down.
        Engine.Step();

        Engine.Press(KeyCode.Return);
        player.SendMessage("OnCollisionStay2D", new Collision2D(box));
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 2f);
        // In this frame the carried box takes the player's velocity, and no sound plays yet.
        Engine.Step();
        Assert.Equal(new Vector2(1f, 2f), Velocity(box));
        Assert.Empty(sound.played);

        // Input.down was cleared at the end of the last Step, so the throw needs a new press.
        Engine.Press(KeyCode.Return);
        Engine.Step();
        // The throw gives five times the player's (1, 2), turns the box into a trigger and plays
        // the throw sound once.
        Assert.Equal(new Vector2(5f, 10f), Velocity(box));
        Assert.True(box.GetComponent<Collider2D>().isTrigger);
        Assert.Equal(grab.throwSound, Assert.Single(sound.played));

        player.SendMessage("OnTriggerExit2D", box.GetComponent<Collider2D>());
        // Leaving the thrower makes the box solid again at once, with no Step.
        Assert.False(box.GetComponent<Collider2D>().isTrigger);
    }

    [Fact]
    public void GrabThrowLeavesAnUntaggedBody()
    {
        var player = Body("Player");
        player.AddComponent<GrabThrow>().GrababbleObjects = new[] { "Box" };
        var rock = Body("Rock");
        Engine.Step();
        Engine.Press(KeyCode.Space);
        player.SendMessage("OnCollisionStay2D", new Collision2D(rock));
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 0f);
        Engine.Step();
        // The rock's tag is not in GrababbleObjects, so it keeps zero velocity while the player
        // moves.
        Assert.Equal(Vector2.zero, Velocity(rock));
    }

    [Fact]
    public void HealthTakesEachTagsDamageAndGoesBelowZero()
    {
        var target = Body("Target");
        var health = target.AddComponent<Health>();
        (health.EnemiesThatCanDamage, health.RespectiveEnemyDamage) = (new[] { "Box", "Huracan" }, new[] { 1, 3 });

        target.SendMessage("OnTriggerEnter2D", Body("Rock", tag: "Rock").GetComponent<Collider2D>());
        target.SendMessage("OnTriggerEnter2D", Body("Huracan", tag: "Huracan").GetComponent<Collider2D>());
        Engine.Step();
        // The rock's tag is not listed, so it does no damage; the Huracan tag's 3 takes life to 0,
        // and the target still lives.
        Assert.Equal(0, health.life);
        Assert.True(target);

        target.SendMessage("OnTriggerEnter2D", Body("Box", tag: "Box").GetComponent<Collider2D>());
        Engine.Step();
        // The box's 1 takes life to -1, and the Step after it carries out the destroy.
        Assert.Equal(-1, health.life);
        Assert.True(target == null);
    }

    [Fact]
    public void ObjectSpawnerScattersOneBatchOfTaggedCopies()
    {
        var spawner = new GameObject("Spawner").AddComponent<ObjectSpawner>();
        (spawner.Objects, spawner.num_inst, spawner.GivenTag) = (new[] { Engine.Prefab(Body("Rock")) }, 3, "Rock");
        // Three 2 s frames; there are still three rocks after 6 s, so without ContinousSpawning no
        // second batch comes.
        for (int i = 0; i < 3; i++) Engine.Step(2f);
        var rocks = GameObject.FindGameObjectsWithTag("Rock");
        Assert.Equal(3, rocks.Length);
        foreach (var rock in rocks)
        {
            Assert.InRange(rock.transform.position.x, -6.66f, 6.66f);
            Assert.InRange(rock.transform.position.y, -5f, 5f);
        }
    }

    [Fact]
    public void ContinousSpawningSpawnsAgainEachCadence()
    {
        var spawner = new GameObject("Spawner").AddComponent<ObjectSpawner>();
        (spawner.Objects, spawner.num_inst, spawner.ContinousSpawning) = (new[] { Engine.Prefab(Body("Rock")) }, 2, true);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag(spawner.GivenTag).Length);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        // Another second of frames brings a second batch of two.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag(spawner.GivenTag).Length);
    }

    static OnContactDestroy Zone(GameObject marker, bool respawn)
    {
        var zone = new GameObject("Zone").AddComponent<OnContactDestroy>();
        (zone.ExcludedTags, zone.positionCamObj, zone.MakesRespawn, zone.offsetY, zone.die) =
            (new[] { "Box" }, marker, respawn, 1f, new AudioClip());
        return zone;
    }

    static GameObject Enter(OnContactDestroy zone, GameObject body)
    {
        zone.gameObject.SendMessage("OnTriggerEnter2D", body.GetComponent<Collider2D>());
        return body;
    }

    [Fact]
    public void KillZoneSoundsAndRemovesAPlayerAfterADelay()
    {
        var zone = Zone(new GameObject("Marker"), false);
        // Starts the zone before any contact.
        Engine.Step();
        var player = Body("Player", tag: "Player");
        var sound = player.AddComponent<AudioSource>();
        Enter(zone, player);
        var rock = Body("Rock");
        rock.AddComponent<AudioSource>();
        Enter(zone, rock);
        // Only the player's sound is checked: the die clip plays as soon as it touches.
        Assert.Equal(zone.die, Assert.Single(sound.played));
        Engine.Step(0.25f);
        Assert.True(player);
        Engine.Step(0.25f);
        // The player is still there 0.25 s after the contact and gone by 0.5 s; the untagged rock
        // is never removed.
        Assert.True(player == null);
        Assert.True(rock);
    }

    [Fact]
    public void RespawnZonePutsTheBodyAboveTheMarkerAndLeavesTheMarker()
    {
        var marker = new GameObject("Marker");
        marker.transform.position = new Vector2(2f, 3f);
        var zone = Zone(marker, true);
        Engine.Step();
        var player = Body("Player", 9f, 9f, "Player");
        player.AddComponent<AudioSource>();
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(4f, 4f);
        Enter(zone, player);
        // During the message itself, the player is put at the marker's (2, 3) plus offsetY 1 and
        // its velocity is zeroed; the marker stays where it was.
        Assert.Equal(new Vector2(2f, 4f), (Vector2)player.transform.position);
        Assert.Equal(Vector2.zero, Velocity(player));
        Assert.Equal(new Vector2(2f, 3f), (Vector2)marker.transform.position);
    }

    [Fact]
    public void ContactZoneRecordsAnExcludedTagUnharmed()
    {
        var zone = Zone(new GameObject("Marker"), true);
        Engine.Step();
        var box = Enter(zone, Body("Box", 5f, 5f, "Box"));
        Engine.Step(1f);
        // The excluded Box is recorded as the last contact, left alive and not moved, even though
        // MakesRespawn is on.
        Assert.Equal(box, zone.LastContacted);
        Assert.True(box);
        Assert.Equal(new Vector2(5f, 5f), (Vector2)box.transform.position);
    }
}
