// Does the host's part that a level's scene does in the engine: lays out level 0 in code with the
// scripts of src/, steps frames, presses keys and says which objects touch, on a fixed schedule.
using System;
using UnityEngine;

// Seconds per frame: each Step below moves the engine clock on by this much, and clock keeps the
// same count for the log.
const float Frame = 0.1f;
float clock = 0f;
bool over = false;
// Stamps each line with the time at the start of the frame in progress, because clock grows only
// after each Step returns.
void Say(string what) => Console.WriteLine($"[{clock:F1}s] {what}");
void Run(int frames)
{
    // Stops early once over is set, so no frame runs after a level load; clock still grows for the
    // frame that did the load.
    for (int i = 0; i < frames && !over; i++, clock += Frame) Engine.Step(Frame);
}
GameObject Place(string name, float x, float y, string tag = "Untagged")
{
    var o = new GameObject(name) { tag = tag };
    o.transform.position = new Vector2(x, y);
    return o;
}
// A wall is a bare collider, and the Collider2D is returned so Movement can take it as a bound.
Collider2D Wall(string name, float x, float y) => Place(name, x, y).AddComponent<Collider2D>();
string Body(GameObject o) => $"{o.name} at {(Vector2)o.transform.position}, velocity {o.GetComponent<Rigidbody2D>().velocity}";

// A load unloads every object laid out here, so the run treats it as the end, and the exit code
// reports whether it came.
Engine.SceneLoaded += level => { over = true; Say($"Level {level} loaded"); };
var die = new AudioClip { name = "die" };
var whoosh = new AudioClip { name = "throw" };
Collider2D top = Wall("Top", 0, 5), bottom = Wall("Bottom", 0, -5), left = Wall("Left", -7, 0), right = Wall("Right", 7, 0);
// Only the right wall bounces, and never a Player, so the box's bounce near the end changes its
// velocity.
right.gameObject.AddComponent<BounzableSurface>().ExcludedTags = new[] { "Player" };

GameObject NewPlayer(string name, float x, string control, string grab)
{
    var p = Place(name, x, 0, "Player");
    p.AddComponent<Rigidbody2D>();
    p.AddComponent<Collider2D>();
    p.AddComponent<AudioSource>();
    p.AddComponent<Player>();
    // Movement gets the four walls so it can stop adding speed toward a wall it is touching.
    var move = p.AddComponent<Movement>();
    (move.anim, move.control, move.speed) = (p.AddComponent<Animator>(), control, 10f);
    (move.top, move.bottom, move.left, move.right) = (top, bottom, left, right);
    var hands = p.AddComponent<GrabThrow>();
    (hands.Control, hands.throwSound, hands.GrababbleObjects) = (grab, whoosh, new[] { "ObjetoNoDestructible" });
    var health = p.AddComponent<Health>();
    (health.EnemiesThatCanDamage, health.RespectiveEnemyDamage) = (new[] { "Huracan" }, new[] { 1 });
    return p;
}
var one = NewPlayer("Player1", -4, "ARROWS", "SPACE");
var two = NewPlayer("Player2", 4, "WADS", "ENTER");

var box = Place("Box", -3, 0, "ObjetoNoDestructible");
box.AddComponent<Rigidbody2D>();
box.AddComponent<Collider2D>();

var huracan = Place("Huracán", 0, 0, "Huracan");
huracan.AddComponent<Collider2D>();
// Starts disabled; the wait component below turns the pull on after one second, and the loop near
// the end waits for that.
var pulling = huracan.AddComponent<HuracanPulling>();
(pulling.enabled, pulling.NonActiveRadius, pulling.Mass) = (false, 1f, 100);
var wait = huracan.AddComponent<WaitToActivateComponent>();
(wait.WaitingToActivate, wait.WaitTime) = (true, 1f);
var huracanHealth = huracan.AddComponent<Health>();
(huracanHealth.Owner, huracanHealth.EnemiesThatCanDamage, huracanHealth.RespectiveEnemyDamage) =
    (one, new[] { "ObjetoNoDestructible" }, new[] { 1 });

var safe = Place("SafeZone", 1, 1).AddComponent<SafeZone>();
var camera = Place("Main Camera", 0, 0);
camera.AddComponent<MoveCamera>();
camera.AddComponent<ShakeZ>();
OnContactDestroy Zone(string name, float y, bool respawn)
{
    var zone = Place(name, 0, y).AddComponent<OnContactDestroy>();
    (zone.die, zone.ExcludedTags, zone.positionCamObj, zone.MakesRespawn, zone.offsetY) =
        (die, new[] { "ObjetoNoDestructible" }, camera, respawn, 1f);
    return zone;
}
var kill = Zone("KillZone", -6, false);
var respawn = Zone("RespawnZone", 6, true);

// Engine.Prefab takes the rock template out of the scene, so only its copies get Start, Update or
// movement.
var rock = new GameObject("Rock");
rock.AddComponent<Rigidbody2D>();
rock.AddComponent<ErraticMovement>();
var spawner = Place("Spawner", 0, 0).AddComponent<ObjectSpawner>();
(spawner.Objects, spawner.num_inst) = (new[] { Engine.Prefab(rock) }, 2);
Place("LevelManager", 0, 0).AddComponent<LevelManager>();

// A fixed seed gives the same spawned positions and rock velocities on every run.
UnityEngine.Random.InitState(7);
Run(2);
// Only the box had this tag when the level was laid out, so any other object with it was added by
// the two frames just run.
foreach (var o in GameObject.FindGameObjectsWithTag("ObjetoNoDestructible"))
    if (o != box) Say("Spawned " + Body(o));

Engine.Press(KeyCode.RightArrow);
Run(3);
Engine.Release(KeyCode.RightArrow);
Say($"{Body(one)}, Direction {one.GetComponent<Animator>().GetInteger("Direction")}");

Engine.Press(KeyCode.Space);
// Engine detects no contacts, so each touch is sent by hand; this one lets GrabThrow take the box
// while Space is down this frame.
one.SendMessage("OnCollisionStay2D", new Collision2D(box));
Run(1);
Engine.Release(KeyCode.Space);
Run(1);
Say("Player1 grabbed the box: " + Body(box));
// Input.down is cleared after every Step, so the key is pressed again to give GrabThrow a second
// key-down, the throw.
Engine.Press(KeyCode.Space);
Run(1);
Engine.Release(KeyCode.Space);
Say($"Player1 threw the box, trigger {box.GetComponent<Collider2D>().isTrigger}, sound {one.GetComponent<AudioSource>().played[0].name}: {Body(box)}");
// The hurricane's Health counts the box's tag as one point of damage.
huracan.SendMessage("OnTriggerEnter2D", box.GetComponent<Collider2D>());
Say($"The box hit the hurricane: its life is {huracanHealth.life}");
// Leaving the thrower clears the box's trigger flag, which the throw had set.
one.SendMessage("OnTriggerExit2D", box.GetComponent<Collider2D>());
Say($"The box left Player1, trigger {box.GetComponent<Collider2D>().isTrigger}");
Run(4);
right.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(box));
Say("The box bounced off the right wall: " + Body(box));

while (!pulling.enabled) Run(1);
Say("The hurricane is on: " + Body(two));
Run(2);
Say($"The hurricane pulls Player2 by {pulling.GravityAcceletarion:F2}: {Body(two)}");
Say("Player1 enters the safe zone: " + Body(one));
safe.gameObject.SendMessage("OnTriggerStay2D", one.GetComponent<Collider2D>());
Say("The safe zone pushed Player1: " + Body(one));
Say($"Camera at {camera.transform.position}");

// The respawn zone puts Player1 one unit above the camera and zeroes its velocity; played[1] is
// read because played[0] holds the throw sound.
respawn.gameObject.SendMessage("OnTriggerEnter2D", one.GetComponent<Collider2D>());
Say($"Player1 respawned with sound {one.GetComponent<AudioSource>().played[1].name}: {Body(one)}; camera at {camera.transform.position}");
// Player2 is tagged Player, so the kill zone plays the die clip and destroys it after a delay, not
// at once.
kill.gameObject.SendMessage("OnTriggerEnter2D", two.GetComponent<Collider2D>());
Say($"Player2 fell in the kill zone, sound {two.GetComponent<AudioSource>().played[0].name}");
Run(4);
Say($"Player2 gone: {two == null}");
Run(10);
// Exits 0 only if some frame loaded a level.
return over ? 0 : 1;
