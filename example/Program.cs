// Does the engine's part: builds each level's objects (placeholders), runs the stand-in's frames and
// feeds the input and trigger contacts of a player and the physics engine.
using System;
using System.Linq;
using UnityEngine;

// Adds each type as a new component, in the given order, and returns the same object. The order
// matters because GetComponent returns the first component of a matching type.
GameObject Add(GameObject made, Type[] parts)
{
	foreach (Type part in parts)
		made.AddComponent(part);
	return made;
}

GameObject Make(string name, params Type[] parts) => Add(new GameObject(name), parts);

// A prefab stays out of the scene, so it never runs and never shows in a step's lists. Only its
// Instantiate copies, named with "(Clone)", do.
GameObject Prefab(string name, params Type[] parts) => Add(GameObject.Prefab(name), parts);

// The extra parts go on first and T goes on last, and T is what comes back.
T Part<T>(GameObject made, params Type[] parts) where T : Component => Add(made, parts).AddComponent<T>();

// A bare collider whose object is named after its tag. It is the other collider in the trigger
// messages below, and since it sits in the scene it appears among a step's created objects.
Collider Tagged(string tag)
{
	Collider collider = Part<Collider>(new GameObject(tag));
	collider.tag = tag;
	return collider;
}

// The Renderer carries the material whose colour is printed after the mouse enter and exit
// messages.
T Button<T>(string name) where T : MonoBehaviour => Part<T>(new GameObject(name), typeof(Renderer));

// Runs the frames of a step, then says what it created and removed.
void Step(string action, float seconds, Action act = null)
{
	// The snapshot comes before act, so whatever act makes counts as created. An object made and
	// removed within one step shows in neither list.
	var before = GameObject.scene.ToList();
	act?.Invoke();
	// act runs before the first frame, so that frame sees its input. Frames are 0.25 s each and
	// the loop rounds up: 1 second is four frames, 1.25 is five, and 0.3 would be two.
	for (float t = 0; t < seconds; t += 0.25f)
		Engine.Frame(0.25f);
	Console.WriteLine($"{Time.time:0.00}s {action}");
	// Names are grouped, so two bird copies print as "Bird(Clone) x2". After a level load, every
	// earlier object is listed as removed.
	foreach (var (what, list) in new[] { ("created", GameObject.scene.Except(before)), ("removed", before.Except(GameObject.scene)) })
		if (list.Any())
			Say($"{what}: " + string.Join(", ", list.GroupBy(g => g.name).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key)));
}

void Say(string what) => Console.WriteLine("  " + what);

// Builds the OldBoyStart menu, with the old boy as a child of Play, then runs one frame so every
// script gets Awake and Start.
void Menu()
{
	MenuPlay play = Button<MenuPlay>("Play");
	play.SoundPlay = Prefab("SoundPlay").transform;
	Make("OldBoy", typeof(Animation), typeof(OldBoyStartFly)).transform.parent = play.transform;
	MenuGuide guide = Button<MenuGuide>("Guide");
	guide.Line1 = Prefab("Line1").transform;
	guide.Line2 = Prefab("Line2").transform;
	guide.Line3 = Prefab("Line3").transform;
	guide.Line4 = Prefab("Line4").transform;
	guide.Line5 = Prefab("Line5").transform;
	Button<MenuQuit>("Quit").SoundQuit = Prefab("SoundQuit").transform;
	Step("level OldBoyStart built", 0.25f);
}

Menu();
GameObject guideButton = GameObject.Find("Guide"), flyer = GameObject.Find("OldBoy");
// Each mouse message goes straight to the scripts with no frame between them, so each printed
// colour is the one that message left.
foreach (string message in new[] { "OnMouseEnter", "OnMouseExit" })
{
	guideButton.SendMessage(message);
	Say($"{message} on Guide: colour {guideButton.GetComponent<Renderer>().material.color}");
}
Step("click Guide, wait half a second", 0.5f, () => guideButton.SendMessage("OnMouseDown"));
Step("click Play, wait a second", 1, () => GameObject.Find("Play").SendMessage("OnMouseDown"));
Say($"old boy at {flyer.transform.position}, playing up: {flyer.GetComponent<Animation>().IsPlaying("up")}, gravity: {flyer.GetComponent<Rigidbody>().useGravity}");
// Together with the click step's four frames this makes eight, 2 s after the click, which is when
// the Play test finds OldBoyDream loaded.
Step("wait a second", 1);
// The load applies at a frame's end and empties the scene, so the dream level is built from
// nothing while Time.time carries on from 2.75 s.
Say("level loaded: " + Application.loadedLevelName);

// Kept so the report at the end can name which of these parts the old boy lost.
Type[] lives = { typeof(OldBoyControl), typeof(OldBoyLifes), typeof(OldBoyGuiLife), typeof(ScoreGemGui), typeof(BallonPush), typeof(BallonPushUp) };
GameObject oldBoy = Add(Make("OldBoy", typeof(Collider), typeof(Rigidbody), typeof(Animation)), lives);
oldBoy.tag = "Player";
oldBoy.GetComponent<BallonPush>().TextDead = oldBoy.GetComponent<BallonPushUp>().TextDead = Prefab("TextDead").transform;
oldBoy.GetComponent<BallonPush>().BallsExplode = Prefab("BallsExplode").transform;
// This is the same OldBoy, FredBody, EnemyTarget chain that the bird tests build.
Transform body = Make("FredBody").transform, target = Make("EnemyTarget").transform, hand = Make("Hand", typeof(Rigidbody)).transform;
body.parent = oldBoy.transform;
target.position = new Vector3(0, 1, 0);
target.parent = body;
// The string test expects the first joint to hang from the Rigidbody tagged Player Hand.
hand.tag = "Player Hand";
hand.position = new Vector3(0, 2, 0);
hand.parent = oldBoy.transform;
BalloonString balloonString = Part<BalloonString>(new GameObject("String"), typeof(LineRenderer));
LineRenderer line = balloonString.@string = balloonString.GetComponent(typeof(LineRenderer)) as LineRenderer;
balloonString.segements = Enumerable.Range(0, 4).Select(i => Make("Segment" + i, typeof(Rigidbody), typeof(ConfigurableJoint)).transform).ToArray();
balloonString.linearLimit.limit = 1;
// Turns gravity off on every Rigidbody already in the scene: the old boy's, the hand's and all
// four segments'.
foreach (GameObject held in GameObject.scene.Where(g => g.GetComponent<Rigidbody>() != null))
	held.GetComponent<Rigidbody>().useGravity = false;
Part<BalloonParticle>(new GameObject("Balloon")).ParticleBall = Prefab("ParticleBall").transform;
// The kill test expects all ten "Ballons...(Clone)" copies to be gone after the kill trigger.
foreach (string colour in new[] { "Black", "Blue", "Green", "Grey", "Orange", "Red", "Royal", "Violet", "White", "Yellow" })
	UnityEngine.Object.Instantiate(Prefab("Ballons" + colour));
Make("Start sign", typeof(DestroyStart));
Make("Escape", typeof(EscapeGame));
BirdEnemy bird = Part<BirdEnemy>(GameObject.Prefab("Bird"), typeof(AudioSource), typeof(Animation), typeof(DestroyObjects));
bird.BirdSound = new[] { new AudioClip { name = "Caw" }, new AudioClip { name = "Tweet" } };
bird.BirdParticle = Prefab("Feathers");
bird.BirdSoundDead = Prefab("BirdDead");
bird.BirdSpeed = 4;
bird.smoothTime = 0.5f;
BirdsController birds = Part<BirdsController>(new GameObject("Birds"));
birds.BirdEnemy = bird.gameObject;
birds.transform.position = new Vector3(14, 4, 0);
Gems gem = Part<Gems>(GameObject.Prefab("Gem"), typeof(DestroyObjects));
gem.GemsParticle = Prefab("GemSparkle");
gem.GemsSound = Prefab("GemSound");
Part<GemController>(new GameObject("Gems")).Gems = gem.gameObject;
OldObjectLife heart = Part<OldObjectLife>(GameObject.Prefab("Heart"));
heart.LifeParticle = Prefab("LifeSparkle");
heart.LifeSound = Prefab("LifeSound");
HeartController hearts = Part<HeartController>(new GameObject("Hearts"));
hearts.Hearts = heart.gameObject;
hearts.HeartRate = 3;
Collider boundary = Tagged("KillObjects"), player = oldBoy.GetComponent<Collider>();
// One frame, at 3 s, gives every script in the new scene Awake and Start.
Step("level OldBoyDream built", 0.25f);

// Frame clears pressed at its end, so the press counts for the first of these five frames only.
Step("Up arrow, wait a second", 1.25f, () => Input.pressed.Add(KeyCode.UpArrow));
Step("Down arrow", 0.25f, () => Input.pressed.Add(KeyCode.DownArrow));
// Frame never clears axes, so the value holds for all four frames and is cleared by hand
// afterwards.
Step("hold StringAdjust for a second", 1, () => Input.axes["StringAdjust"] = 1);
Input.axes.Clear();
Say($"string length {balloonString.stringLength:0.##}, joint limit {balloonString.segements[3].gameObject.GetComponent<ConfigurableJoint>().linearLimit.limit:0.##}, line of {line.positionCount} points from {line.GetPosition(0)} to {line.GetPosition(line.positionCount - 1)}");
// Time stands at 5.5 s here, so this runs 26 frames to exactly 12 s; quarter seconds add up
// without float rounding.
Step("run past ten seconds", 12 - Time.time);
GameObject flying = GameObject.Find("Bird(Clone)");
Say($"first bird at {flying.transform.position}, diving: {flying.GetComponent<Animation>().IsPlaying("flydown")}, sound {flying.GetComponent<AudioSource>().clip.name}");
// Both messages are sent before the step's frame, with the old boy's own collider as the other
// collider.
Step("a gem and a heart touch the old boy", 0.25f, () =>
{
	GameObject.Find("Gem(Clone)").SendMessage("OnTriggerEnter", player);
	GameObject.Find("Heart(Clone)").SendMessage("OnTriggerEnter", player);
});
Step("a bird leaves the old boy", 0.25f, () => GameObject.Find("Bird(Clone)").SendMessage("OnTriggerExit", player));
Step("a bird enters the boundary", 0.25f, () => GameObject.Find("Bird(Clone)").SendMessage("OnTriggerEnter", boundary));
Step("a gem leaves the boundary", 0.25f, () => GameObject.Find("Gem(Clone)").SendMessage("OnTriggerExit", boundary));
Step("the bird spawner meets End Game", 0.25f, () => birds.gameObject.SendMessage("OnTriggerEnter", Tagged("End Game")));
Step("the old boy meets DestroyOldBoy, wait a second", 1, () => oldBoy.SendMessage("OnTriggerEnter", Tagged("DestroyOldBoy")));
Say($"old boy at {oldBoy.transform.position}, playing dead: {oldBoy.GetComponent<Animation>().IsPlaying("dead")}, components gone: {string.Join(", ", lives.Where(t => oldBoy.GetComponent(t) == null).Select(t => t.Name))}");
// Unlike pressed, held survives frames, so it is cleared right after this step.
Step("Escape", 0.25f, () => Input.held.Add(KeyCode.Escape));
Input.held.Clear();
Say("level loaded: " + Application.loadedLevelName);

// The scene is empty again, so the menu is rebuilt and its scripts start afresh.
Menu();
Step("click Quit, wait a second", 1, () => GameObject.Find("Quit").SendMessage("OnMouseDown"));
Say("quit: " + Application.quitCalled);
