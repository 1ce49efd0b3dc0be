/*
 * Checks the hurricane scripts against hand-worked numbers: each test places bodies at set
 * distances from a hurricane at the origin, steps the engine and compares velocities or the
 * enabled flag. Waiting adds a wait component that switches the pull, so tests can count
 * half-second frames to each switch.
 */
using UnityEngine;
using Xunit;

public class HurricaneTests : Level
{
    static HuracanPulling Huracan(bool enabled = true)
    {
        var pulling = Body("Huracán", tag: "Huracan").AddComponent<HuracanPulling>();
        pulling.enabled = enabled;
        return pulling;
    }

    [Fact]
    public void HuracanPullingPullsTaggedBodiesOutsideTheRadiusByMassOverSquaredDistance()
    {
        var far = Body("Far", 12f, 0f, "Player");
        var near = Body("Near", 0f, 8f, "Player");
        var rock = Body("Rock", 12f, 0f);
        Huracan();
        Engine.Step(0.5f);
        // Far is 12 away, and 12 squared is 144, so a 0.5 s frame gives x = -10/144 × 0.5 ≈
        // -0.0347, toward the hurricane; Near at 8 and the untagged rock should stay still.
        Near(new Vector2(-10f / 144f * 0.5f, 0f), Velocity(far));
        Assert.Equal(Vector2.zero, Velocity(near));
        Assert.Equal(Vector2.zero, Velocity(rock));
    }

    [Fact]
    public void HuracanPullingPushesAwayWithPullOff()
    {
        var player = Body("Player", 0f, -20f, "Player");
        Huracan().Pull = false;
        Engine.Step();
        // With Pull off the sign flips: 20 below the origin, 10/400 × 0.1 pushes the player
        // further down.
        Near(new Vector2(0f, -10f / 400f * 0.1f), Velocity(player));
    }

    [Fact]
    public void SafeZonePushesAwayFromTheHurricaneByCancelCoeficientOfItsPull()
    {
        var pulling = Huracan(false);
        pulling.GravityAcceletarion = 2f;
        var zone = new GameObject("Safe");
        zone.transform.position = new Vector2(0f, 5f);
        zone.AddComponent<SafeZone>();
        var body = Body("Body", 3f, 6f);
        body.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 0f);
        // Runs the zone's Start and leaves Time.deltaTime at 0.1 for the message below; the
        // disabled pull moves nothing.
        Engine.Step();
        zone.SendMessage("OnTriggerStay2D", body.GetComponent<Collider2D>());
        // The expected (0, 0.1) points straight from the hurricane at the origin to the zone at
        // (0, 5), not toward the body.
        Near(new Vector2(1f, 0.1f), Velocity(body));
    }

    static HuracanPulling Waiting(bool enabled, bool flipping)
    {
        var pulling = Huracan(enabled);
        var wait = pulling.gameObject.AddComponent<WaitToActivateComponent>();
        (wait.WaitTime, wait.WaitingToActivate, wait.FlippingOff) = (1f, !flipping, flipping);
        return pulling;
    }

    [Fact]
    public void WaitToActivateComponentTurnsThePullOnAfterWaitTime()
    {
        var pulling = Waiting(false, false);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.False(pulling.enabled);
        // The pull is still off after 1.0 s of frames and on after 1.5 s.
        Engine.Step(0.5f);
        Assert.True(pulling.enabled);
    }

    [Fact]
    public void FlippingOffTurnsThePullOffAndOnAgain()
    {
        var pulling = Waiting(true, true);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.True(pulling.enabled);
        Engine.Step(0.5f);
        Assert.False(pulling.enabled);
        // Added while the pull is off, so it gets velocity only after the pull comes back.
        var player = Body("Player", 20f, 0f, "Player");
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.True(pulling.enabled);
        Engine.Step();
        Assert.True(Velocity(player).x < 0f);
    }
}
