// The creatures, the storm, the spawners of bonuses, traps and events, and the moving
// scenery, each built inside a level as the level holds it and driven through the engine.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds creature, storm and scenery templates from Level prefabs plus the scripts under test,
/// clones them into a level whose SpawnManager runs, and checks catches, taps, timing and the score
/// text as the engine runs. Loose waits for the spawner to put a usable animal on the field and
/// Meet moves it into a creature's path, so most tests need a running spawner. Managers and some
/// scenery are added through Host.Build, and Count counts Events-tagged objects by exact name, as
/// the spawners' limits are checked. Two tests fix Random.seed so that their random draws repeat.
/// </summary>
public class CreatureTests : GameTest
{
	// A creature's prefab: a trigger sphere on a kinematic body, a sprite, an animator, a sound, its scripts.
	static GameObject Creature(string name, float radius, params Type[] scripts)
	{
		// The trigger reports overlaps rather than pushing, and the kinematic body keeps physics
		// from moving the creature, so only its script moves it.
		GameObject go = Level.Prefab(name, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(Rigidbody));
		go.AddComponent<SphereCollider>().radius = radius;
		go.collider.isTrigger = true;
		go.rigidbody.isKinematic = true;
		go.audio.playOnAwake = false;
		foreach (Type type in scripts) go.AddComponent(type);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	static GameObject Under(GameObject parent, string name)
	{
		// Looks only at direct children and returns the first exact name match, or null, so tests
		// can wait for an animation to appear or check that it is gone.
		foreach (Transform t in parent.transform) if (t.name == name) return t.gameObject;
		return null;
	}

	/// <summary>
	/// Instantiate with no position keeps the template's placement, so where a creature starts is
	/// up to its script, as the ball's gate and the plane's points show.
	/// </summary>
	static GameObject Spawn(GameObject prefab) { return (GameObject)UnityEngine.Object.Instantiate(prefab); }
	static Animator Anim(GameObject go) { return go.GetComponent<Animator>(); }
	static ControlAnimal Control(GameObject go) { return go.GetComponent<ControlAnimal>(); }
	static string Score() { return Find("ScoreCurrent").guiText.text; }

	// Frames until the spawner has an animal of that side out on the field, not crushed.
	static GameObject Loose(string side = "Animal")
	{
		// Checks once before any step, then steps after each failed pass, for up to 1200 frames;
		// the default "Animal" matches both sides, the box |x| < 4, |y| < 3.5 keeps it on the
		// field, and flagAdetruire rules out doomed animals.
		for (int i = 0; i < 1200; i++, Host.Step())
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("HorsEnclos"))
				if (go.name.StartsWith(side) && Mathf.Abs(go.transform.position.y) < 3.5f && Mathf.Abs(go.transform.position.x) < 4f && !Control(go).flagAdetruire) return go;
		throw new Exception("no loose " + side);
	}

	// Puts the animal on the creature's way, a little ahead, walking toward it.
	static GameObject Meet(GameObject animal, GameObject creature, float ahead = 1.6f)
	{
		Transform c = creature.transform;
		// Creatures head along -up (the plane test takes -up as its heading), so this puts the
		// animal ahead: for a creature turned 0 with ahead 1.6, the animal lands 1.6 below it.
		animal.transform.position = c.position - c.up * ahead;
		// Animals also head along their own -up, so turning one 180 from the creature points it
		// back at the creature and the two walk into each other.
		animal.transform.eulerAngles = new Vector3(0, 0, c.eulerAngles.z + 180);
		return animal;
	}

	static GameObject Ball()
	{
		GameObject ball = Creature("Boule", 0.8f, typeof(Boule));
		// BouleCol, a child with a wider sphere (1 against the root's 0.8), carries its own
		// script.
		Child(ball, "BouleCol", typeof(BouleCol), typeof(SphereCollider)).GetComponent<SphereCollider>().radius = 1f;
		return ball;
	}

	// The plane and its six start points around the field.
	static GameObject Plane()
	{
		// Rows are x, y and z angle, each turning the -up heading inward: 90 at (-9, 3) gives up
		// (-1, 0) and heading (1, 0); 270 at x = 9 heads (-1, 0); 0 at the top heads down and 180
		// at the bottom heads up.
		float[,] points = { { -9, 3, 90 }, { -9, -3, 90 }, { 9, 3, 270 }, { 9, -3, 270 }, { -3, 6, 0 }, { 3, -6, 180 } };
		for (int i = 0; i < 6; i++)
			Level.Make("Point" + (i + 1), new Vector3(points[i, 0], points[i, 1], 0)).transform.eulerAngles = new Vector3(0, 0, points[i, 2]);
		return Creature("Avion", 0.8f, typeof(Avion));
	}

	// The eagle and the sky's moving clouds: the green one is the left pen, the blue one the right.
	static GameObject Eagle()
	{
		GameObject clouds = Level.Make("Nuages", Vector3.zero, typeof(Animator));
		Child(clouds, "NuageVert").transform.position = Find("DropEnclosGauche").transform.position;
		Child(clouds, "NuageBleu").transform.position = Find("DropEnclosDroit").transform.position;
		return Creature("Aigle", 1f, typeof(Aigle));
	}

	static GameObject Fox() { return Creature("Renard", 0.8f, typeof(Renard)); }

	static GameObject Fish(float spikesAfter)
	{
		GameObject fish = Creature("PoissonPik", 0.8f, typeof(PoissonPik));
		// Takes spikesAfter: with 3, no burst is expected 2.2 s in and spikes are out by 3.2 s;
		// with 0 the held-animal test meets a spiky fish.
		fish.GetComponent<PoissonPik>().TempSansPic = spikesAfter;
		return fish;
	}

	// The shark, its start, move and end animations, and the level's prowling shark.
	static GameObject Shark()
	{
		// The level's prowler, whose sprite alpha the shark test watches; the shark gets a
		// RequinRode script as well.
		Level.Make("RequinRode", new Vector3(3, -3, 0), typeof(SpriteRenderer));
		GameObject shark = Creature("Requin", 0.8f, typeof(Requin), typeof(AnimRequin), typeof(RequinRode));
		AnimRequin anim = shark.GetComponent<AnimRequin>();
		anim.PrefabAnimStart = Level.Prefab("RequinStart", typeof(AnimeStartFinRequin));
		anim.PrefabAnimMove = Level.Prefab("RequinMove", typeof(AnimeStartFinRequin));
		anim.PrefabAnimEnd = Level.Prefab("RequinEnd", typeof(DestroyFinAnime));
		return shark;
	}

	// The storm, and the ice block the level's animals hold for it.
	static GameObject Storm()
	{
		GameObject storm = Level.Prefab("Tempete", typeof(SpriteRenderer), typeof(ParticleSystem), typeof(Fondu), typeof(Tempete));
		storm.GetComponent<Fondu>().enabled = false;
		storm.GetComponent<Fondu>().duree = 2f;
		return storm;
	}

	// A manager with its box, its script set up before it wakes.
	static void Manager<T>(string name, Vector3 at, Vector3 size, Action<T> setup) where T : Component
	{
		Host.Build(() =>
		{
			// Uses at.x, at.y and size.x, size.y; size.z is not passed.
			GameObject go = Level.Wall(name, at.x, at.y, size.x, size.y);
			setup(go.AddComponent<T>());
		});
	}

	// An event as the spawners count it: tagged Events, with a small box.
	static GameObject Event(string name, Vector3 at, bool prefab = false)
	{
		// With prefab set, the object is a template for a spawner, so its clones get (Clone) names
		// and count apart from it, and at is ignored; otherwise it is a scene object at at.
		GameObject go = prefab ? Level.Prefab(name) : Level.Make(name, at);
		go.tag = "Events";
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	/// <summary>
	/// Matches whole names, so "CadeauxBronze" and "CadeauxBronze(Clone)" are counted apart.
	/// </summary>
	static int Count(string name) { return GameObject.FindGameObjectsWithTag("Events").Count(go => go.name == name); }

	[Fact]
	public void RollingBallRollsInFromAGateCrushesLooseAnimalsAndBreaksAfterTwoTaps()
	{
		LoadLevel();
		GameObject ball = Spawn(Ball());
		Host.Step();
		// One step after spawning, the ball is expected within 0.1 of the left gate, SpawnGauche.
		Assert.True(Vector3.Distance(Find("SpawnGauche").transform.position, ball.transform.position) < 0.1f);
		Host.Run(1.5f);
		GameObject animal = Meet(Loose(), ball);
		Host.Run(0.5f);
		Assert.Equal("-10", Score());
		// A crushed animal plays Explose first and is gone within 2 s more.
		Assert.True(Anim(animal).GetCurrentAnimatorStateInfo(0).IsName("Explose"));
		Host.Run(2f);
		Assert.True(animal == null);
		Tap(ball);
		// The first tap only cracks the ball (Fissure); the second breaks it (Casse).
		Assert.True(Anim(ball).GetBool("Fissure") && !Anim(ball).GetBool("Casse"));
		Tap(ball);
		Assert.True(Anim(ball).GetBool("Casse"));
		Vector3 at = ball.transform.position;
		animal = Meet(Loose(), ball);
		Host.Run(1f);
		// A broken ball stays where it is and no longer dooms the animals it meets.
		Assert.Equal(at, ball.transform.position);
		Assert.False(Control(animal).flagAdetruire);
		AssertNoScriptError();
	}

	[Fact]
	public void PlaneCarriesOffALooseAnimalAndATapTurnsItBack()
	{
		LoadLevel();
		GameObject plane = Spawn(Plane());
		Host.Step();
		// The plane must start within 0.2 of one of Point1 to Point6.
		Assert.Contains(Enumerable.Range(1, 6), i => Vector3.Distance(Find("Point" + i).transform.position, plane.transform.position) < 0.2f);
		Host.Run(0.5f);
		GameObject animal = Meet(Loose(), plane);
		Host.Run(0.3f);
		Assert.True(animal == null);
		Assert.Equal("-10", Score());
		// The heading before the tap is -up; after a tap, up matches it within 0.01, so the plane
		// has turned fully round, and a second tap is expected to change nothing.
		Vector3 heading = -plane.transform.up;
		Tap(plane);
		Assert.True(Vector3.Distance(plane.transform.up, heading) < 0.01f);
		Tap(plane);
		Assert.True(Vector3.Distance(plane.transform.up, heading) < 0.01f);
		Host.Run(4f);
		// Turned back, the plane is gone within 4 s.
		Assert.True(plane == null);
		AssertNoScriptError();
	}

	[Fact]
	public void EagleCarriesAnAnimalToTheWrongPenWhichEndsTheLevelInTheScoreScreen()
	{
		LoadLevel("World8Ciel");
		Find("ScoreCurrent").guiText.text = "30";	// the points the level has made so far
		GameObject animal = Loose("AnimalGauche"), eagle = Spawn(Eagle());
		Host.Run(1.5f);
		Meet(animal, eagle);
		Host.Run(0.5f);
		Assert.Equal(eagle.transform, animal.transform.parent);
		// While carrying, the eagle stops the clouds' animator.
		Assert.Equal(0f, Anim(Find("Nuages")).speed);
		Vector3 size = animal.transform.localScale;
		// Steps up to 300 frames until the end-of-world animation stops; the eagle, carrying a
		// left animal, is expected to end at the blue cloud, the right pen, and fail the level.
		for (int i = 0; i < 300 && !AnimeFinMonde.instance.flagstop; i++) Host.Step();
		Assert.True(AnimeFinMonde.instance.flagFail);
		Assert.True(Vector3.Distance(eagle.transform.position, Find("NuageBleu").transform.position) < 1f);
		Host.Run(0.2f);
		// Exact equality with size / 1.5, 0.2 s after arriving, shows the animal was scaled once.
		Assert.True(animal.transform.localScale == size / 1.5f);	// shrunk once, not every frame over the pen
		// Every animal in the wrong pen explodes; none in the left pen does.
		Assert.All(GameObject.FindGameObjectsWithTag("EnclosDroit"), go => Assert.True(Anim(go).GetCurrentAnimatorStateInfo(0).IsName("Explose")));
		Assert.All(GameObject.FindGameObjectsWithTag("EnclosGauche"), go => Assert.False(Anim(go).GetCurrentAnimatorStateInfo(0).IsName("Explose")));
		Host.Run(2.1f);
		MenuScore menu = Find("MenuScore(Clone)").GetComponent<MenuScore>();
		// Waits up to 900 frames for the menu's count; the 30 points set at the start are expected
		// to be shown and saved as ScoreWorld8Ciel0 despite the failure.
		for (int i = 0; i < 900 && !menu.bScoreFini; i++) Host.Step();
		Assert.Equal("30", menu.ScoreTotal.guiText.text);
		Assert.Equal(30, PlayerPrefs.GetInt("ScoreWorld8Ciel0"));
		AssertNoScriptError();
	}

	[Fact]
	public void FoxEatsALooseAnimalStopsToEatAndSleepsAfterATap()
	{
		LoadLevel();
		GameObject animal = Loose(), fox = Spawn(Fox());
		Host.Run(1.5f);
		Meet(animal, fox);
		Host.Run(0.3f);
		// The fox eats within 0.3 s of the meeting (-10) and then stands still for 0.6 s while the
		// animal, no longer pickable, is still there.
		Assert.Equal("-10", Score());
		Vector3 at = fox.transform.position;
		Host.Run(0.6f);
		Assert.Equal(at, fox.transform.position);
		Assert.True(animal != null && !Control(animal).CanPick);
		Host.Run(0.5f);
		// By 1.4 s the animal is gone and the fox walks on.
		Assert.True(animal == null);
		Assert.NotEqual(at, fox.transform.position);
		Tap(fox);
		at = fox.transform.position;
		// A tap puts the fox to sleep (Dors): it stays put for 4.5 s and leaves a met animal
		// alone, and by 5.2 s it is awake and moving.
		Assert.True(Anim(fox).GetBool("Dors"));
		animal = Meet(Loose(), fox);
		Host.Run(4.5f);
		Assert.Equal(at, fox.transform.position);
		Assert.False(Control(animal).flagAdetruire);
		Host.Run(0.7f);
		Assert.False(Anim(fox).GetBool("Dors"));
		Assert.NotEqual(at, fox.transform.position);
		AssertNoScriptError();
	}

	[Fact]
	public void SpikyFishBurstsLooseAnimalsOnceItsSpikesAreOutAndLeavesAfterThreeTaps()
	{
		// A fixed seed makes this test's random draws repeat.
		UnityEngine.Random.seed = 1;
		LoadLevel();
		GameObject animal = Loose(), fish = Spawn(Fish(3f));
		Host.Run(1.2f);
		Meet(animal, fish);
		Host.Run(1f);
		// 2.2 s after spawning, with the spikes not yet out, the met animal is not burst.
		Assert.False(Anim(animal).GetBool("Eclate"));
		Host.Run(1f);
		Assert.True(Anim(fish).GetBool("Pik"));
		animal = Meet(Loose(), fish);
		Host.Run(0.3f);
		// Once Pik is set, a met animal bursts (Eclate) within 0.3 s for -10 and is gone a second
		// later.
		Assert.True(Anim(animal).GetBool("Eclate"));
		Assert.Equal("-10", Score());
		Host.Run(1f);
		Assert.True(animal == null);
		Tap(fish); Tap(fish);
		// Two taps leave the fish active; the third retracts its spikes and turns its collider
		// off, and it leaves within 5 s.
		Assert.True(fish.collider.enabled);
		Tap(fish);
		Assert.False(Anim(fish).GetBool("Pik"));
		Assert.False(fish.collider.enabled);
		Host.Run(5f);
		Assert.True(fish == null);
		AssertNoScriptError();
	}

	[Fact]
	public void SharkAppearsInItsManagersBoxCatchesAnimalsAtOnceThenPlaysItsAnimationsWhileTheProwlerFades()
	{
		// Set before the level loads; the test later expects the shark's sound to be playing.
		PlayerPrefs.SetInt("BoutonSons", 2);
		LoadLevel("World2Eau");
		GameObject prefab = Shark();
		SpriteRenderer prowler = Find("RequinRode").GetComponent<SpriteRenderer>();
		// The box is 0.2 by 0.2 around (1, 1) and both timer bounds are 12 s, so the shark comes
		// at 12 s within half the box's diagonal, about 0.14, of (1, 1).
		Manager<ManagerEvent>("ManagerRequin", new Vector3(1, 1, 0), new Vector3(0.2f, 0.2f, 1), m => { m.Prefab_Event = prefab; m.RandomTimerEntre = m.Et = 12f; });
		GameObject animal = Loose();
		// It waits where the shark will appear: caught in the shark's first frame, with its sound.
		Control(animal).IsMoving = false;
		animal.transform.position = new Vector3(1, 1, 0);
		while (Find("Requin(Clone)") == null) Host.Step();
		GameObject shark = Find("Requin(Clone)");
		Assert.InRange(Time.time, 12f, 12.1f);
		Assert.True(Vector3.Distance(new Vector3(1, 1, 0), shark.transform.position) <= 0.15f);
		Host.Step();
		Assert.True(shark.audio.isPlaying);
		// Caught animals keep HorsEnclos but carry flagAdetruire; each is moved to the shark's
		// position plus (-0.15, 3.3) and costs 10.
		GameObject[] caught = GameObject.FindGameObjectsWithTag("HorsEnclos").Where(go => Control(go).flagAdetruire).ToArray();
		Assert.Contains(animal, caught);
		Assert.All(caught, go => Assert.Equal(shark.transform.position + new Vector3(-0.15f, 3.3f, 0), go.transform.position));
		Assert.Equal((-10 * caught.Length).ToString(), Score());
		Host.Run(0.35f);
		Assert.True(animal == null);
		Assert.False(shark.collider.enabled);
		// 0.35 s in, the animal is gone, the shark's collider is off and the prowler has faded
		// below alpha 0.8.
		Assert.True(prowler.color.a < 0.8f);
		while (Under(shark, "RequinStart(Clone)") == null) Host.Step();
		// The start animation comes about 6.5 s after the shark, between 18.5 s and 18.6 s.
		Assert.InRange(Time.time, 18.5f, 18.6f);
		Host.Step();
		// Each animation is ended by message: StartEnd removes the start within 0.05 s, and
		// MoveEnd removes the move at the next step and brings up the end.
		Under(shark, "RequinStart(Clone)").SendMessage("StartEnd");
		Host.Run(0.05f);
		Assert.Null(Under(shark, "RequinStart(Clone)"));
		Under(shark, "RequinMove(Clone)").SendMessage("MoveEnd");
		Host.Step();
		Assert.Null(Under(shark, "RequinMove(Clone)"));
		GameObject end = Under(shark, "RequinEnd(Clone)");
		// While the end plays, the prowler fades back in, reaching alpha 1 to 1.02 once the end
		// has been destroyed.
		float alpha = prowler.color.a;
		Host.Step();
		Assert.True(prowler.color.a > alpha);
		end.SendMessage("DestroyAnime");
		Host.Run(3.4f);
		Assert.True(end == null);
		Assert.InRange(prowler.color.a, 1f, 1.02f);
		AssertNoScriptError();
	}

	[Fact]
	public void StormPausesTheSpawnerHidesTheScoreAndCoversLooseAnimalsWithIce()
	{
		LoadLevel();
		GameObject prefab = Storm(), animal = Loose(), storm = Spawn(prefab);
		SpawnManager spawner = Find("SpawnManager").GetComponent<SpawnManager>();
		// Pen counts as "left/right", compared before and after to show that the storm leaves the
		// pens alone.
		Func<string> pens = () => GameObject.FindGameObjectsWithTag("EnclosGauche").Length + "/" + GameObject.FindGameObjectsWithTag("EnclosDroit").Length;
		string penned = pens();
		Host.Step();
		// One step after the storm comes, the score text and the spawner are both off.
		Assert.False(Find("ScoreCurrent").guiText.enabled || spawner.enabled);
		int loose = GameObject.FindGameObjectsWithTag("HorsEnclos").Length;
		Host.Run(2f);
		// No new loose animal for 2 s; by then the animal has an ice block child and cannot be
		// picked, and the spawner is back on.
		Assert.Equal(loose, GameObject.FindGameObjectsWithTag("HorsEnclos").Length);
		Assert.NotNull(Under(animal, "Glacon(Clone)"));
		Assert.True(!Control(animal).CanPick && spawner.enabled);
		Vector3 at = animal.transform.position;
		Host.Run(1.5f);
		// Frozen, the animal stays put for 1.5 s more and the score shows again; by 5.1 s the
		// storm is gone and the spawner has added loose animals.
		Assert.Equal(at, animal.transform.position);
		Assert.True(Find("ScoreCurrent").guiText.enabled);
		Host.Run(1.6f);
		Assert.True(storm == null);
		Assert.Equal(penned, pens());
		Assert.True(GameObject.FindGameObjectsWithTag("HorsEnclos").Length > loose);
		AssertNoScriptError();
	}

	[Fact]
	public void BonusSpawnerPutsItsPrefabInItsBoxClearOfOtherEventsWhileFewerThanThreeAreOut()
	{
		LoadLevel();
		GameObject gift = Event("CadeauxBronze", Vector3.zero, true);
		// The TNT event's 3 by 4 box around (-0.5, 0) covers x from -2 to 1, and the manager's 4
		// by 4 box covers x from -2 to 2; the expected x of 1.5 to 2 keeps the gift's centre half
		// a unit clear of the TNT's edge.
		Event("TNT(Clone)", new Vector3(-0.5f, 0, 0)).GetComponent<BoxCollider>().size = new Vector3(3, 4, 1);
		Manager<ManagerBonusPiegesEvents>("ManagerBonus", Vector3.zero, new Vector3(4, 4, 1), m => { m.Prefab_ = gift; m.RandomTimerEntre = 2f; m.Et = 3f; });
		while (Count("CadeauxBronze(Clone)") == 0) Host.Step();
		// The first gift comes between 2 s and 3.1 s: timer bounds 2 and 3 s, plus a little slack.
		Assert.InRange(Time.time, 2f, 3.1f);
		Vector3 at = Find("CadeauxBronze(Clone)").transform.position;
		Assert.True(at.x >= 1.5f && at.x <= 2f && Mathf.Abs(at.y) <= 2f);
		Host.Run(3f);
		// Two gifts and the TNT event make three events, and the count holds for 9 s more.
		Assert.Equal(2, Count("CadeauxBronze(Clone)"));
		Host.Run(9f);
		Assert.Equal(2, Count("CadeauxBronze(Clone)"));
		AssertNoScriptError();
	}

	[Fact]
	public void EffectsWaitTheirDelayThenPlayStartMoveAndEndAnimationsAndGo()
	{
		LoadLevel();
		GameObject prefab = Level.Prefab("Eclair", typeof(Delay), typeof(MultiAnim), typeof(Duree));
		// TimeDelay 1 and Duration 3: the copy at (2, 1) shows nothing at 0.9 s and its start
		// animation, at its own position, by 1.1 s.
		prefab.GetComponent<Delay>().TimeDelay = 1f;
		prefab.GetComponent<Duree>().Duration = 3f;
		MultiAnim anims = prefab.GetComponent<MultiAnim>();
		anims.PrefabAnimStart = Level.Prefab("EclairStart", typeof(AnimeStartFin));
		anims.PrefabAnimMove = Level.Prefab("EclairMove");
		anims.PrefabAnimEnd = Level.Prefab("EclairEnd", typeof(DestroyFinAnime));
		GameObject fx = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(2, 1, 0), Quaternion.identity);
		Host.Run(0.9f);
		Assert.Null(Under(fx, "EclairStart(Clone)"));
		Host.Run(0.2f);
		GameObject start = Under(fx, "EclairStart(Clone)");
		Assert.Equal(fx.transform.position, start.transform.position);
		start.SendMessage("StartEnd");
		Host.Step();
		// StartEnd swaps the start for the move in one step; 2 s later the move has given way to
		// the end.
		Assert.True(start == null && Under(fx, "EclairMove(Clone)") != null);
		Host.Run(2f);
		Assert.Null(Under(fx, "EclairMove(Clone)"));
		GameObject end = Under(fx, "EclairEnd(Clone)");
		end.SendMessage("DestroyAnime");
		Host.Step();
		// Destroying the end animation leaves the effect itself, which is gone within 3 s more.
		Assert.True(end == null && fx != null);
		Host.Run(3f);
		Assert.True(fx == null);
		AssertNoScriptError();
	}

	[Fact]
	public void PensOscillateWithTheirLaunchAnimationUntilTheLevelEnds()
	{
		LoadLevel();
		GameObject pen = null;
		Host.Build(() =>
		{
			pen = Level.Make("EnclosDroitMobile", new Vector3(6.4f, 0, 0), typeof(Animator));
			Child(pen, "Bulles", typeof(ParticleSystem));
			pen.AddComponent<OscilleVertical>().bEnclosDroit = true;
			pen.AddComponent<LauchAnimation>();
		});
		ParticleSystem bubbles = pen.GetComponentInChildren<ParticleSystem>();
		// low starts at 0 and high at -9, so samples within range move both.
		float low = 0, high = -9;
		for (int i = 0; i < 600; i++)
		{
			Host.Step();
			float y = pen.transform.position.y;
			low = Mathf.Min(low, y); high = Mathf.Max(high, y);
			// In each of 600 frames: above y = -3.5 the animator's Speed is 1 and the bubbles
			// emit; at or below it Speed is -1 and they stop.
			Assert.Equal(y > -3.5f ? 1 : -1, Anim(pen).GetInteger("Speed"));
			Assert.Equal(y > -3.5f, bubbles.enableEmission);
		}
		// The pen swings between about -4.5 and 0.
		Assert.InRange(low, -4.6f, -4.4f);
		Assert.InRange(high, -0.1f, 0.1f);
		// Dropping a left animal into the right pen fails the level, and the pen is then expected
		// to stop.
		Level.Drag(Loose("AnimalGauche").transform.position, Find("DropEnclosDroit").transform.position);
		Assert.True(AnimeFinMonde.instance.flagFail);
		Vector3 at = pen.transform.position;
		Host.Run(1f);
		Assert.Equal(at, pen.transform.position);
		AssertNoScriptError();
	}

	[Fact]
	public void TurningPlatformsCarryTheAnimalsAndBonusesOnThem()
	{
		LoadLevel("World6Jungle");
		GameObject platform = Level.Wall("Plateforme", 0, 0, 3, 3), bonus = Level.Wall("CadeauArgent", 0, 1, 0.5f, 0.5f);
		platform.AddComponent<Platform>();
		platform.AddComponent<Rigidbody>().isKinematic = true;
		GameObject animal = Loose();
		// The animal starts 2.5 below the 3 by 3 platform's centre, below its lower edge at -1.5,
		// turned 180 so that it heads up onto it.
		animal.transform.position = new Vector3(0, -2.5f, 0);
		animal.transform.eulerAngles = new Vector3(0, 0, 180);
		// Up to 60 frames for the platform to take the animal as a child; the bonus on it is
		// expected to be a child as well.
		for (int i = 0; i < 60 && animal.transform.parent == null; i++) Host.Step();
		Assert.True(platform.transform == animal.transform.parent && platform.transform == bonus.transform.parent);
		float local = animal.transform.localEulerAngles.z, world = animal.transform.eulerAngles.z, laid = bonus.transform.eulerAngles.z;
		Host.Run(0.2f);
		// Over 0.2 s the local angle holds to one decimal place while the world angle grows by 24,
		// that is 120 degrees a second; % 360 wraps, so 350 is expected to become 14.
		Assert.Equal(local, animal.transform.localEulerAngles.z, 1);
		Assert.Equal((world + 24f) % 360f, animal.transform.eulerAngles.z, 1);
		Assert.Equal((laid + 24f) % 360f, bonus.transform.eulerAngles.z, 1);
		Assert.Equal(platform.transform, bonus.transform.parent);
		AssertNoScriptError();
	}

	[Fact]
	public void CloudsChangeTheirSpeedNowAndThen()
	{
		LoadLevel();
		GameObject clouds = Level.Make("Nuages", Vector3.zero, typeof(Animator), typeof(NuagesWarrior), typeof(AnimationNuages));
		Host.Run(4.4f);
		// At 4.4 s the clouds still run at speed 1; by 13.4 s the speed differs from 1 by more
		// than 0.15 and stays above 0.6 in size.
		Assert.Equal(1f, Anim(clouds).speed);
		Host.Run(9f);
		Assert.True(Mathf.Abs(Anim(clouds).speed - 1f) > 0.15f && Mathf.Abs(Anim(clouds).speed) > 0.6f);
		// Sent in this order, the messages are expected to leave isStartAnim set and isHalfPast
		// cleared.
		clouds.SendMessage("HalfPast");
		clouds.SendMessage("StartAnimTrue");
		Assert.True(clouds.GetComponent<AnimationNuages>().isStartAnim && !clouds.GetComponent<AnimationNuages>().isHalfPast);
		AssertNoScriptError();
	}

	[Fact]
	public void OverlaysOfAHeldAnimalSwapItsSpriteAndShowItsTail()
	{
		LoadLevel();
		foreach (GameObject prefab in new[] { Level.AnimalDroit, Level.AnimalGauche })
		{
			// Added to both side templates before Loose, so every animal the spawner makes carries
			// both overlays.
			Child(prefab, "PoissonTenu", typeof(SpriteRenderer), typeof(Animator), typeof(MultiAnimPoisson));
			Child(prefab, "Queue", typeof(SpriteRenderer), typeof(Animator), typeof(GereTransparence)).GetComponent<GereTransparence>().alpha = 0.3f;
		}
		GameObject animal = Loose();
		SpriteRenderer body = animal.GetComponent<SpriteRenderer>();
		SpriteRenderer held = Under(animal, "PoissonTenu").GetComponent<SpriteRenderer>(), tail = Under(animal, "Queue").GetComponent<SpriteRenderer>();
		Host.Step();
		// Not held: body and tail shown, tail at alpha 0.3, held sprite hidden; held: body and
		// tail hidden, held sprite shown, tail alpha 1; released: the first state returns.
		Assert.True(body.enabled && !held.enabled && tail.enabled && tail.color.a == 0.3f);
		Input.mousePosition = Level.Screen(animal.transform.position);
		Input.SetMouseButton(true);
		Host.Run(0.1f);
		Assert.True(Control(animal).Picked && !body.enabled && held.enabled && !tail.enabled && tail.color.a == 1f);
		Input.SetMouseButton(false);
		Host.Run(0.1f);
		Assert.True(body.enabled && !held.enabled && tail.enabled);
		AssertNoScriptError();
	}

	[Theory]
	[InlineData("Boule", 1.5f)]
	[InlineData("Avion", 0.3f)]
	[InlineData("Aigle", 1.5f)]
	[InlineData("Renard", 1.5f)]
	[InlineData("PoissonPik", 0.5f)]
	[InlineData("Requin", 0f)]
	[InlineData("Plateforme", 0f)]
	[InlineData("Tempete", 0f)]
	public void AnAnimalHeldOverACreatureIsSpared(string creature, float lead)
	{
		LoadLevel();
		// Plateforme has no builder and is made as a plain creature with a Platform script and a
		// 1.5 sphere.
		GameObject prefab = creature == "Boule" ? Ball() : creature == "Avion" ? Plane() : creature == "Aigle" ? Eagle()
			: creature == "Renard" ? Fox() : creature == "PoissonPik" ? Fish(0f) : creature == "Requin" ? Shark()
			: creature == "Tempete" ? Storm() : Creature(creature, 1.5f, typeof(Platform));
		GameObject animal = Loose(), it = Spawn(prefab);
		// lead is how long the creature moves before the grab.
		Host.Run(lead);
		Input.mousePosition = Level.Screen(animal.transform.position);
		Input.SetMouseButton(true);
		// The storm counts as touched without an overlap check.
		bool touched = creature == "Tempete";
		// For up to 150 frames, or until the creature is gone, the mouse follows the creature so
		// the held animal is dragged over it; touched records whether their bounds overlapped in
		// any frame.
		for (int i = 0; i < 150 && it != null; i++)
		{
			Host.Step();
			touched |= it.collider != null && animal.collider.bounds.Intersects(it.collider.bounds);
			Input.mousePosition = Level.Screen(it.transform.position);
		}
		ControlAnimal control = Control(animal);
		Assert.True(touched && control.Picked);
		// Spared means not doomed, still pickable and not carried off as a child.
		Assert.True(!control.flagAdetruire && control.CanPick && animal.transform.parent == null);
		AssertNoScriptError();
	}

	[Fact]
	public void BonusSpawnersHoldOffWhileATrapOrWhirlpoolIsOutAndKeepASecondApart()
	{
		LoadLevel();
		GameObject gift = Event("CadeauxOr", Vector3.zero, true), tnt = Event("TNT", Vector3.zero, true);
		// Both managers wait 2 s; each blocker, named as its clone would be, stays out for 2.5 s,
		// during which no gift or TNT may appear.
		Manager<ManagerBonusPiegesEvents>("ManagerCadeaux", new Vector3(-2, 0, 0), new Vector3(2, 2, 1), m => { m.Prefab_ = gift; m.RandomTimerEntre = m.Et = 2f; });
		Manager<ManagerBonusPiegesEvents>("ManagerTNT", new Vector3(2, 0, 0), new Vector3(2, 2, 1), m => { m.Prefab_ = tnt; m.RandomTimerEntre = m.Et = 2f; });
		foreach (string blocker in new[] { "PiegeALoup(Clone)", "FlaqueEau(Clone)1", "Tourbillon(Clone)" })
		{
			GameObject trap = Event(blocker, new Vector3(0, 3, 0));
			Host.Run(2.5f);
			Assert.Equal(0, Count("CadeauxOr(Clone)") + Count("TNT(Clone)"));
			UnityEngine.Object.Destroy(trap);
		}
		Host.Run(2f);
		// 2 s after the last blocker goes, the two managers have made exactly one spawn between
		// them, not two.
		Assert.Equal(1, Count("CadeauxOr(Clone)") + Count("TNT(Clone)"));
		AssertNoScriptError();
	}

	[Fact]
	public void CareCrateSpawnerWaitsForASickAnimalAndSendsOneCrateAtATime()
	{
		// Warrior mode is set and the scene loaded directly, without LoadLevel.
		PlayerPrefs.SetString("Mode", "Warrior");
		Level.Register("World1Vache");
		Host.LoadScene("World1Vache");
		SpawnManager spawner = Find("SpawnManager").GetComponent<SpawnManager>();
		spawner.randSeekentreUnEt = 2;	// as a Warrior level's spawner holds it: one spawn in two may be sick
		GameObject crate = Event("CaisseSoins", Vector3.zero, true);
		Manager<ManagerBonusPiegesEvents>("ManagerCaisseSoins", Vector3.zero, new Vector3(4, 4, 1), m => { m.Prefab_ = crate; m.RandomTimerEntre = m.Et = 0.5f; });
		Func<bool> sick = () => GameObject.FindGameObjectsWithTag("HorsEnclos").Any(go => go.GetComponent<Seek>() != null);
		// Each frame until a loose animal has Seek, no crate may exist.
		for (; !sick(); Host.Step()) Assert.Equal(0, Count("CaisseSoins(Clone)"));
		spawner.randSeekentreUnEt = 0;	// no further sick animal
		Host.Step();
		// One frame after the first sick animal there is one crate, and it stays the only one for
		// 2 s.
		Assert.Equal(1, Count("CaisseSoins(Clone)"));
		Host.Run(2f);
		Assert.Equal(1, Count("CaisseSoins(Clone)"));
		// A crate destroyed while a sick animal lives is replaced within 1 s.
		UnityEngine.Object.Destroy(Find("CaisseSoins(Clone)"));
		Host.Run(1f);
		Assert.Equal(1, Count("CaisseSoins(Clone)"));
		while (sick()) Host.Step();
		UnityEngine.Object.Destroy(Find("CaisseSoins(Clone)"));
		Host.Run(2f);
		Assert.Equal(0, Count("CaisseSoins(Clone)"));
		AssertNoScriptError();
	}

	[Fact]
	public void ATapMakesTheEagleLetGoAndTheAnimalOutlivesIt()
	{
		LoadLevel("World8Ciel");
		GameObject animal = Loose("AnimalDroit"), eagle = Spawn(Eagle());
		Host.Run(1.5f);
		Meet(animal, eagle);
		Host.Run(0.3f);
		Assert.Equal(eagle.transform, animal.transform.parent);
		Vector3 heading = eagle.transform.up;
		Tap(eagle);
		// A tap frees the animal: unparented, walking and pickable, with the clouds back at speed
		// 1.
		Assert.True(animal.transform.parent == null && Control(animal).IsMoving && Control(animal).CanPick);
		Assert.Equal(1f, Anim(Find("Nuages")).speed);
		// A dot product below -0.9 means the eagle turned by more than about 154 degrees.
		Assert.True(Vector3.Dot(heading, eagle.transform.up) < -0.9f);
		Host.Run(5f);
		// Within 5 s the eagle leaves, the animal lives and the level has not failed.
		Assert.True(eagle == null && animal != null && !AnimeFinMonde.instance.flagFail);
		AssertNoScriptError();
	}

	[Fact]
	public void BallBreaksOnAWallOnceItsTimeIsUpAndFishLeaveAfterTheirTime()
	{
		// A fixed seed makes this test's random draws repeat.
		UnityEngine.Random.seed = 2;
		LoadLevel();
		GameObject ballPrefab = Ball(), fishPrefab = Fish(0.5f);
		// Both the ball's and the fish's times are 3 s; the fish spikes after 0.5 s.
		ballPrefab.GetComponent<Boule>().Duration = 3f;
		fishPrefab.GetComponent<PoissonPik>().TempEnJeu = 3f;
		GameObject ball = Spawn(ballPrefab), fish = Spawn(fishPrefab);
		Host.Run(2.95f);
		// At 2.95 s the fish is still spiky with its collider on and the ball is whole; by 3.05 s
		// the fish has retracted and turned its collider off.
		Assert.True(fish.collider.enabled && Anim(fish).GetBool("Pik") && !Anim(ball).GetBool("Casse"));
		Host.Run(0.1f);
		Assert.True(!fish.collider.enabled && !Anim(fish).GetBool("Pik"));
		Host.Run(1.8f);
		// The ball breaks by 4.85 s and is gone by 5.05 s; the fish is gone by 8.05 s.
		Assert.True(Anim(ball).GetBool("Casse"));
		Host.Run(0.2f);
		Assert.True(ball == null);
		Host.Run(3f);
		Assert.True(fish == null);
		AssertNoScriptError();
	}
}
