/*
 * Runs the game's scripts on the engine's static classes. Each test builds only the objects one
 * script needs, then drives it with messages, input and Engine.Frame calls, and checks clones,
 * positions, timing and level loads. The constructor calls Engine.Reset, because xUnit makes a new
 * instance for every test while the engine's state is shared. Clones are counted by the "(Clone)"
 * suffix that Instantiate adds. Most delays are counted in 0.25 s frames, so a frame count times
 * 0.25 gives the seconds waited.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		Engine.Reset();
	}

	/// <summary>
	/// The object joins the scene at once, so its behaviour gets Awake and Start on the next frame.
	/// </summary>
	static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

	/// <summary>
	/// A collider in the scene, named after its tag, used as the other collider in trigger
	/// messages.
	/// </summary>
	static Collider Tagged(string tag)
	{
		Collider collider = Make<Collider>(tag);
		collider.tag = tag;
		return collider;
	}

	/// <summary>
	/// Returns the transform because the scripts' prefab fields take a Transform.
	/// </summary>
	static Transform Prefab(string name) => GameObject.Prefab(name).transform;

	static void Frames(int count, float deltaTime = 0.25f)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(deltaTime);
	}

	/// <summary>
	/// Only first-generation copies count; a clone of a clone ends in "(Clone)(Clone)".
	/// </summary>
	static int Clones(string name) => GameObject.scene.Count(g => g.name == name + "(Clone)");

	/// <summary>
	/// The Renderer goes on after the script, and one 0.5 s frame runs Awake and Start before any
	/// click.
	/// </summary>
	static T Button<T>() where T : MonoBehaviour
	{
		T button = Make<T>(typeof(T).Name);
		button.gameObject.AddComponent<Renderer>();
		Engine.Frame(0.5f);
		return button;
	}

	[Fact]
	public void PlayFliesTheOldBoyOffThenLoadsTheDream()
	{
		MenuPlay play = Button<MenuPlay>();
		play.SoundPlay = Prefab("SoundPlay");
		OldBoyStartFly boy = Make<OldBoyStartFly>("OldBoy");
		boy.gameObject.AddComponent<Animation>();
		boy.transform.parent = play.transform;
		// The assertions that follow run with no frame in between, so the click takes effect at
		// once. The test adds no Rigidbody, so the checks on it rely on the script supplying one.
		play.gameObject.SendMessage("OnMouseDown");
		Assert.True(boy.animation.IsPlaying("up"));
		Assert.Equal(2, boy.animation["up"].speed);
		Assert.False(boy.rigidbody.useGravity);
		Assert.Equal(new Vector3(10, 10, 0), boy.rigidbody.velocity);
		Assert.Equal(1, Clones("SoundPlay"));
		// Seven frames (1.75 s) leave no level loaded. The eighth, 2 s after the click, ends with
		// OldBoyDream, because a load applies only at a frame's end.
		Frames(7);
		Assert.Null(Application.loadedLevelName);
		Engine.Frame(0.25f);
		Assert.Equal("OldBoyDream", Application.loadedLevelName);
	}

	[Fact]
	public void GuideHighlightsAndShowsItsLinesOnce()
	{
		MenuGuide guide = Button<MenuGuide>();
		// All five lines share one prefab, so every copy is named "Line(Clone)".
		guide.Line1 = guide.Line2 = guide.Line3 = guide.Line4 = guide.Line5 = Prefab("Line");
		guide.gameObject.SendMessage("OnMouseEnter");
		Assert.Equal(Color.white, guide.renderer.material.color);
		guide.gameObject.SendMessage("OnMouseExit");
		Assert.Equal(new Color(), guide.renderer.material.color);
		guide.gameObject.SendMessage("OnMouseDown");
		// The first frame after the click shows no lines and the second shows all five; a second
		// click adds none over four more frames.
		Engine.Frame(0.25f);
		Assert.Equal(0, Clones("Line"));
		Engine.Frame(0.25f);
		Assert.Equal(5, Clones("Line"));
		guide.gameObject.SendMessage("OnMouseDown");
		Frames(4);
		Assert.Equal(5, Clones("Line"));
	}

	[Fact]
	public void QuitPlaysItsSoundThenQuits()
	{
		// No quit after three frames; the fourth, 1 s after the click, quits.
		MenuQuit quit = Button<MenuQuit>();
		quit.SoundQuit = Prefab("SoundQuit");
		quit.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(1, Clones("SoundQuit"));
		Frames(3);
		Assert.False(Application.quitCalled);
		Engine.Frame(0.25f);
		Assert.True(Application.quitCalled);
	}

	[Fact]
	public void EscapeLoadsTheMenu()
	{
		Make<EscapeGame>("Escape");
		// Only held is set, with nothing pressed, and the menu still loads in one frame.
		Input.held.Add(KeyCode.Escape);
		Engine.Frame(0.25f);
		Assert.Equal("OldBoyStart", Application.loadedLevelName);
	}

	[Fact]
	public void UpArrowRemovesTheStartSignASecondLater()
	{
		Make<DestroyStart>("Start sign");
		// The first frame runs Start before the press. The sign is still there after four frames
		// and gone after the fifth, 1.25 s after the press.
		Engine.Frame(0.25f);
		Input.pressed.Add(KeyCode.UpArrow);
		Frames(4);
		Assert.NotNull(GameObject.Find("Start sign"));
		Engine.Frame(0.25f);
		Assert.Null(GameObject.Find("Start sign"));
	}

	[Fact]
	public void DownArrowBurstsOnceAtTheBalloon()
	{
		BalloonParticle balloon = Make<BalloonParticle>("Balloon");
		balloon.ParticleBall = Prefab("ParticleBall");
		balloon.transform.position = new Vector3(1, 2, 3);
		// Frame clears pressed at its end, so three frames give exactly one burst, at the
		// balloon's position.
		Input.pressed.Add(KeyCode.DownArrow);
		Frames(3);
		Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("ParticleBall(Clone)").transform.position);
		Assert.Equal(1, Clones("ParticleBall"));
	}

	[Fact]
	public void StringHangsFromTheHandAndFollowsItsLength()
	{
		Rigidbody hand = Make<Rigidbody>("Hand");
		hand.tag = "Player Hand";
		hand.useGravity = false;
		hand.transform.position = new Vector3(0, 1, 0);
		BalloonString balloonString = Make<BalloonString>("String");
		balloonString.@string = balloonString.gameObject.AddComponent<LineRenderer>();
		// Index 0 stays null; only segments 1 to 3 get joints, and the first of them is expected
		// to connect to the hand.
		balloonString.segements = new Transform[4];
		for (int i = 1; i < 4; i++)
			balloonString.segements[i] = Make<ConfigurableJoint>("Segment").transform;
		balloonString.linearLimit.limit = 1;
		// After one 0.25 s frame the length is 4.2, and each of the three joints gets a third of
		// it, 1.4. The line then has five points from the hand at (0,1,0) up to (0,4,0).
		Input.axes["StringAdjust"] = 1;
		Engine.Frame(0.25f);
		Assert.Same(hand, balloonString.segements[1].gameObject.GetComponent<ConfigurableJoint>().connectedBody);
		Assert.Equal(4.2f, balloonString.stringLength, 4);
		Assert.Equal(4.2f / 3, balloonString.segements[3].gameObject.GetComponent<ConfigurableJoint>().linearLimit.limit, 4);
		LineRenderer line = balloonString.@string;
		Assert.Equal(5, line.positionCount);
		Assert.Equal(new Vector3(0, 1, 0), line.GetPosition(0));
		Assert.Equal(new Vector3(0, 4, 0), line.GetPosition(4));
		// 200 frames is 50 s. The length stops at 30 going up and at 0.5 going down.
		Frames(200);
		Assert.Equal(30, balloonString.stringLength);
		Input.axes["StringAdjust"] = -1;
		Frames(200);
		Assert.Equal(0.5f, balloonString.stringLength);
	}

	[Theory]
	[InlineData("DestroyOldBoy", 1)]
	[InlineData("DestroyOldBoyUp", 0)]
	public void KillTriggerPopsTheBalloonsAndDropsTheOldBoy(string tag, int explosions)
	{
		// With either tag, the old boy gets one TextDead, loses these six parts, plays dead and
		// regains gravity. Only DestroyOldBoy adds a BallsExplode.
		Type[] parts = { typeof(OldBoyControl), typeof(OldBoyLifes), typeof(OldBoyGuiLife), typeof(ScoreGemGui), typeof(BallonPush), typeof(BallonPushUp) };
		GameObject boy = new GameObject("OldBoy");
		foreach (Type part in parts)
			boy.AddComponent(part);
		boy.AddComponent<Animation>();
		boy.AddComponent<Rigidbody>().useGravity = false;
		boy.GetComponent<BallonPush>().TextDead = boy.GetComponent<BallonPushUp>().TextDead = Prefab("TextDead");
		boy.GetComponent<BallonPush>().BallsExplode = Prefab("BallsExplode");
		foreach (string colour in new[] { "Black", "Blue", "Green", "Grey", "Orange", "Red", "Royal", "Violet", "White", "Yellow" })
			UnityEngine.Object.Instantiate(GameObject.Prefab("Ballons" + colour));
		// This frame runs Awake and Start. The frame after the trigger applies the Destroy calls.
		Engine.Frame(0.25f);
		boy.SendMessage("OnTriggerEnter", Tagged(tag));
		Engine.Frame(0.25f);
		Assert.Equal(1, Clones("TextDead"));
		Assert.Equal(explosions, Clones("BallsExplode"));
		Assert.All(parts, part => Assert.Null(boy.GetComponent(part)));
		Assert.True(boy.GetComponent<Animation>().IsPlaying("dead"));
		Assert.True(boy.GetComponent<Rigidbody>().useGravity);
		Assert.DoesNotContain(GameObject.scene, g => g.name.StartsWith("Ballons"));
	}

	[Fact]
	public void BirdsComeAfterTenSecondsUntilTheGameEnds()
	{
		BirdsController birds = Make<BirdsController>("Birds");
		birds.BirdEnemy = GameObject.Prefab("Bird");
		// 40 frames (10 s) bring no bird and the 41st brings one. The next comes five frames, 1.25
		// s, later.
		Frames(40);
		Assert.Equal(0, Clones("Bird"));
		Engine.Frame(0.25f);
		Assert.Equal(1, Clones("Bird"));
		Frames(4);
		Assert.Equal(1, Clones("Bird"));
		Engine.Frame(0.25f);
		Assert.Equal(2, Clones("Bird"));
		// The End Game trigger removes the spawner at the next frame's end.
		birds.gameObject.SendMessage("OnTriggerEnter", Tagged("End Game"));
		Engine.Frame(0.25f);
		Assert.Null(GameObject.Find("Birds"));
	}

	/// <summary>
	/// The bird and the OldBoy, FredBody, EnemyTarget chain are in the scene. No positions are set,
	/// so the target sits at the origin.
	/// </summary>
	static BirdEnemy Bird()
	{
		Transform body = new GameObject("FredBody").transform;
		body.parent = new GameObject("OldBoy").transform;
		new GameObject("EnemyTarget").transform.parent = body;
		BirdEnemy bird = Make<BirdEnemy>("Bird");
		bird.gameObject.AddComponent<AudioSource>();
		bird.gameObject.AddComponent<Animation>();
		bird.BirdSound = new[] { new AudioClip { name = "Caw" }, new AudioClip { name = "Tweet" } };
		bird.BirdParticle = GameObject.Prefab("Feathers");
		bird.BirdSoundDead = GameObject.Prefab("Squawk");
		bird.smoothTime = 0.5f;
		return bird;
	}

	[Fact]
	public void BirdFliesLeftDivesWithinReachAndSings()
	{
		BirdEnemy bird = Bird();
		bird.transform.position = new Vector3(6, 8, 0);
		// One 0.25 s frame moves the bird from x 6 to 5.75 at the same height.
		Engine.Frame(0.25f);
		Assert.Equal(new Vector3(5.75f, 8, 0), bird.transform.position);
		Assert.True(bird.animation.IsPlaying("flyup"));
		Engine.Frame(0.25f);
		// After the second frame its height is strictly between 0.1 and 7.9.
		Assert.InRange(bird.transform.position.y, 0.1f, 7.9f);
		Assert.True(bird.animation.IsPlaying("flydown"));
		Assert.True(bird.audio.isPlaying);
		// Over 40 more frames both given clips must be heard. OrderBy makes the comparison ignore
		// order.
		var heard = Enumerable.Range(0, 40).Select(i => { Engine.Frame(0.25f); return bird.audio.clip; }).Distinct();
		Assert.Equal(bird.BirdSound.OrderBy(c => c.name), heard.OrderBy(c => c.name));
	}

	[Fact]
	public void BirdImpactsOnLeavingThePlayerAndDiesAtTheBoundary()
	{
		BirdEnemy bird = Bird();
		bird.transform.position = new Vector3(5, 1, 0);
		// Both effects appear at once, with no frame: feathers 3 to the left of the bird at
		// (5,1,0), the squawk on the bird itself.
		bird.gameObject.SendMessage("OnTriggerExit", Tagged("Player"));
		Assert.Equal(new Vector3(2, 1, 0), GameObject.Find("Feathers(Clone)").transform.position);
		Assert.Equal(new Vector3(5, 1, 0), GameObject.Find("Squawk(Clone)").transform.position);
		// One frame after the copy meets KillObjects, neither the bird nor its copy is left.
		UnityEngine.Object.Instantiate(bird).gameObject.SendMessage("OnTriggerEnter", Tagged("KillObjects"));
		Engine.Frame(0.25f);
		Assert.Null(GameObject.Find("Bird"));
		Assert.Null(GameObject.Find("Bird(Clone)"));
	}

	[Fact]
	public void GemsAndHeartsSpawnAtTheirRate()
	{
		GemController gems = Make<GemController>("Gems");
		gems.Gems = GameObject.Prefab("Gem");
		gems.transform.position = new Vector3(3, 4, 0);
		HeartController hearts = Make<HeartController>("Hearts");
		hearts.Hearts = GameObject.Prefab("Heart");
		hearts.HeartRate = 2;
		// The first frame gives a gem at the spawner's (3,4,0) and one heart. At 1.5 s there are
		// two gems and one heart; at 2.5 s there are two hearts.
		Engine.Frame(0.25f);
		Assert.Equal(new Vector3(3, 4, 0), GameObject.Find("Gem(Clone)").transform.position);
		Assert.Equal(1, Clones("Heart"));
		Frames(5);
		Assert.Equal(2, Clones("Gem"));
		Assert.Equal(1, Clones("Heart"));
		Frames(4);
		Assert.Equal(2, Clones("Heart"));
	}

	[Fact]
	public void PlayerPicksUpGemsAndHeartsOrTheyFade()
	{
		Gems gem = Make<Gems>("Gem");
		gem.GemsParticle = gem.GemsSound = GameObject.Prefab("Sparkle");
		OldObjectLife heart = Make<OldObjectLife>("Heart");
		heart.LifeParticle = heart.LifeSound = GameObject.Prefab("Glow");
		// The copies fade while the originals are picked up. A shared prefab means each pickup's
		// particle and sound both count as one name, hence two clones each.
		UnityEngine.Object.Instantiate(gem);
		UnityEngine.Object.Instantiate(heart);
		Engine.Frame(0.5f);
		gem.gameObject.SendMessage("OnTriggerEnter", Tagged("Player"));
		heart.gameObject.SendMessage("OnTriggerEnter", Tagged("Player"));
		Engine.Frame(0.5f);
		Assert.Null(GameObject.Find("Gem") ?? GameObject.Find("Heart"));
		Assert.Equal(2, Clones("Sparkle"));
		Assert.Equal(2, Clones("Glow"));
		// At 4 s the gem copy remains and by 4.5 s it is gone. The heart copy remains at 5 s and
		// is gone by 5.5 s.
		Frames(6, 0.5f);
		Assert.Equal(1, Clones("Gem"));
		Engine.Frame(0.5f);
		Assert.Equal(0, Clones("Gem"));
		Engine.Frame(0.5f);
		Assert.Equal(1, Clones("Heart"));
		Engine.Frame(0.5f);
		Assert.Equal(0, Clones("Heart"));
	}

	[Fact]
	public void ObjectsGoOnlyWhenLeavingTheBoundary()
	{
		DestroyObjects spawned = Make<DestroyObjects>("Spawned");
		// Entering KillObjects or leaving the Player leaves the object in place. Only leaving
		// KillObjects removes it, at the next frame's end.
		spawned.gameObject.SendMessage("OnTriggerEnter", Tagged("KillObjects"));
		spawned.gameObject.SendMessage("OnTriggerExit", Tagged("Player"));
		Engine.Frame(0.25f);
		Assert.NotNull(GameObject.Find("Spawned"));
		spawned.gameObject.SendMessage("OnTriggerExit", Tagged("KillObjects"));
		Engine.Frame(0.25f);
		Assert.Null(GameObject.Find("Spawned"));
	}

	[Fact]
	public void StringCurveStartsAndEndsOnItsEndSegments()
	{
		Vector3 p0 = new Vector3(0, 0, 0), p1 = new Vector3(0, 8, 0), p2 = new Vector3(8, 8, 0), p3 = new Vector3(8, 0, 0);
		// t 0.5 weighs the points 1/8, 3/8, 3/8 and 1/8, giving (4,6,0). t 2 still gives p3, where
		// the unclamped cubic would give (-32,-48,0).
		Assert.Equal(p0, BalloonString.CubicBezier(0, p0, p1, p2, p3));
		Assert.Equal(new Vector3(4, 6, 0), BalloonString.CubicBezier(0.5f, p0, p1, p2, p3));
		Assert.Equal(p3, BalloonString.CubicBezier(2, p0, p1, p2, p3));
	}
}
