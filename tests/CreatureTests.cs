// Jobs 22 to 30: the creatures, the storm, the spawners of bonuses, traps and events, and the moving
// scenery, each built inside a level as the level holds it and driven through the engine.
using System;
using UnityEngine;
using Xunit;

public class CreatureTests : GameTest
{
	/// <summary>A creature as its prefab holds it: a trigger sphere on a kinematic body, a sprite, an
	/// animator, a sound, and its scripts.</summary>
	static GameObject Creature(string name, float radius, params Type[] scripts)
	{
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

	static GameObject Spawn(GameObject prefab) { return (GameObject)UnityEngine.Object.Instantiate(prefab); }

	/// <summary>Frames until the spawner has an animal of that side out on the field.</summary>
	static GameObject Loose(string side = "Animal")
	{
		for (int i = 0; i < 1200; i++, Host.Step())
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("HorsEnclos"))
				if (go.name.StartsWith(side) && Mathf.Abs(go.transform.position.y) < 3.5f && Mathf.Abs(go.transform.position.x) < 4f) return go;
		throw new Exception("no loose " + side);
	}

	/// <summary>Puts the animal on the creature's way, a little ahead, walking toward it.</summary>
	static GameObject Meet(GameObject animal, GameObject creature, float ahead = 1.6f)
	{
		Transform c = creature.transform;
		animal.transform.position = c.position - c.up * ahead;
		animal.transform.eulerAngles = new Vector3(0, 0, c.eulerAngles.z + 180);
		return animal;
	}

	static string Score() { return Find("ScoreCurrent").guiText.text; }

	static GameObject Ball()
	{
		GameObject ball = Creature("Boule", 0.8f, typeof(Boule));
		Child(ball, "BouleCol", typeof(BouleCol), typeof(SphereCollider)).GetComponent<SphereCollider>().radius = 1f;
		return ball;
	}

	/// <summary>The plane and the six start points the level holds for it, around the field.</summary>
	static GameObject Plane()
	{
		float[,] points = { { -9, 3, 90 }, { -9, -3, 90 }, { 9, 3, 270 }, { 9, -3, 270 }, { -3, 6, 0 }, { 3, -6, 180 } };
		for (int i = 0; i < 6; i++)
			Level.Make("Point" + (i + 1), new Vector3(points[i, 0], points[i, 1], 0)).transform.eulerAngles = new Vector3(0, 0, points[i, 2]);
		return Creature("Avion", 0.8f, typeof(Avion));
	}

	/// <summary>The eagle and the sky's moving clouds: the green one is the left pen, the blue one the right.</summary>
	static GameObject Eagle()
	{
		GameObject clouds = Level.Make("Nuages", Vector3.zero, typeof(Animator));
		Child(clouds, "NuageVert").transform.position = Find("DropEnclosGauche").transform.position;
		Child(clouds, "NuageBleu").transform.position = Find("DropEnclosDroit").transform.position;
		return Creature("Aigle", 1f, typeof(Aigle));
	}

	static GameObject Fish(float spikesAfter)
	{
		GameObject fish = Creature("PoissonPik", 0.8f, typeof(PoissonPik));
		fish.GetComponent<PoissonPik>().TempSansPic = spikesAfter;
		return fish;
	}

	static Animator Anim(GameObject go) { return go.GetComponent<Animator>(); }
	static bool State(GameObject go, string state) { return Anim(go).GetCurrentAnimatorStateInfo(0).IsName(state); }

	[Fact]
	public void RollingBallRollsInFromAGateCrushesLooseAnimalsAndBreaksAfterTwoTaps()
	{
		LoadLevel();
		GameObject ball = Spawn(Ball());
		Host.Step();
		Assert.True(Vector3.Distance(Find("SpawnGauche").transform.position, ball.transform.position) < 0.1f);
		Host.Run(1.5f);
		GameObject animal = Meet(Loose(), ball);
		Host.Run(0.5f);
		Assert.Equal("-10", Score());
		Assert.True(State(animal, "Explose"));
		Host.Run(2f);
		Assert.True(animal == null);
		Tap(ball);
		Assert.True(Anim(ball).GetBool("Fissure") && !Anim(ball).GetBool("Casse"));
		Tap(ball);
		Assert.True(Anim(ball).GetBool("Casse"));
		Vector3 at = ball.transform.position;
		Host.Run(1f);
		Assert.Equal(at, ball.transform.position);
		AssertNoScriptError();
	}

	[Fact]
	public void PlaneCarriesOffALooseAnimalAndATapTurnsItBack()
	{
		LoadLevel();
		GameObject plane = Spawn(Plane());
		Host.Step();
		Assert.Contains(GameObject.FindObjectsOfType(typeof(Transform)), t => ((Transform)t).name.StartsWith("Point") && Vector3.Distance(((Transform)t).position, plane.transform.position) < 0.2f);
		Host.Run(0.5f);
		GameObject animal = Meet(Loose(), plane);
		Host.Run(0.3f);
		Assert.True(animal == null);
		Assert.Equal("-10", Score());
		Vector3 heading = -plane.transform.up;
		Tap(plane);
		Assert.True(Vector3.Distance(plane.transform.up, heading) < 0.01f);
		Tap(plane);
		Assert.True(Vector3.Distance(plane.transform.up, heading) < 0.01f);
		Host.Run(4f);
		Assert.True(plane == null);
		AssertNoScriptError();
	}

	[Fact]
	public void EagleCarriesAnAnimalToTheWrongPenWhichEndsTheLevelInTheScoreScreen()
	{
		LoadLevel("World8Ciel");
		Find("ScoreCurrent").guiText.text = "30";	// the points the level has made so far
		GameObject animal = Loose("AnimalGauche");
		GameObject eagle = Spawn(Eagle());
		Host.Run(1.5f);
		Meet(animal, eagle);
		Host.Run(0.5f);
		Assert.Equal(eagle.transform, animal.transform.parent);
		Assert.Equal(0f, Anim(Find("Nuages")).speed);
		for (int i = 0; i < 300 && !AnimeFinMonde.instance.flagstop; i++) Host.Step();
		Assert.True(AnimeFinMonde.instance.flagFail);
		Assert.True(Vector3.Distance(eagle.transform.position, Find("NuageBleu").transform.position) < 1f);
		Assert.All(GameObject.FindGameObjectsWithTag("EnclosDroit"), go => Assert.True(State(go, "Explose")));
		Assert.All(GameObject.FindGameObjectsWithTag("EnclosGauche"), go => Assert.False(State(go, "Explose")));
		Host.Run(2.1f);
		MenuScore menu = Find("MenuScore(Clone)").GetComponent<MenuScore>();
		for (int i = 0; i < 900 && !menu.bScoreFini; i++) Host.Step();
		Assert.Equal("30", menu.ScoreTotal.guiText.text);
		Assert.Equal(30, PlayerPrefs.GetInt("ScoreWorld8Ciel0"));
		AssertNoScriptError();
	}

	[Fact]
	public void FoxEatsALooseAnimalStopsToEatAndSleepsAfterATap()
	{
		LoadLevel();
		GameObject animal = Loose();
		GameObject fox = Spawn(Creature("Renard", 0.8f, typeof(Renard)));
		Host.Run(1.5f);
		Meet(animal, fox);
		Host.Run(0.3f);
		Assert.Equal("-10", Score());
		Vector3 at = fox.transform.position;
		Host.Run(0.6f);
		Assert.Equal(at, fox.transform.position);
		Assert.True(animal != null && !animal.GetComponent<ControlAnimal>().CanPick);
		Host.Run(0.5f);
		Assert.True(animal == null);
		Assert.NotEqual(at, fox.transform.position);
		Tap(fox);
		at = fox.transform.position;
		Assert.True(Anim(fox).GetBool("Dors"));
		Host.Run(4.8f);
		Assert.Equal(at, fox.transform.position);
		Host.Run(0.5f);
		Assert.False(Anim(fox).GetBool("Dors"));
		Assert.NotEqual(at, fox.transform.position);
		AssertNoScriptError();
	}

	[Fact]
	public void SpikyFishBurstsLooseAnimalsOnceItsSpikesAreOutAndLeavesAfterThreeTaps()
	{
		LoadLevel();
		GameObject animal = Loose();
		GameObject fish = Spawn(Fish(1.5f));
		Host.Run(1.6f);
		Assert.True(Anim(fish).GetBool("Pik"));
		Meet(animal, fish);
		Host.Run(0.3f);
		Assert.True(Anim(animal).GetBool("Eclate"));
		Assert.Equal("-10", Score());
		Host.Run(1f);
		Assert.True(animal == null);
		Tap(fish); Tap(fish);
		Assert.True(fish.collider.enabled);
		Tap(fish);
		Assert.False(Anim(fish).GetBool("Pik"));
		Assert.False(fish.collider.enabled);
		Host.Run(5f);
		Assert.True(fish == null);
		AssertNoScriptError();
	}

	/// <summary>A manager as the level holds it: its box, its script set up before it wakes.</summary>
	static T Manager<T>(string name, Vector3 at, Vector3 size, Action<T> setup) where T : Component
	{
		T manager = null;
		Host.Build(() =>
		{
			GameObject go = Level.Make(name, at);
			go.AddComponent<BoxCollider>().size = size;
			go.collider.isTrigger = true;
			setup(manager = go.AddComponent<T>());
		});
		return manager;
	}

	static GameObject Shark()
	{
		GameObject shark = Creature("Requin", 0.8f, typeof(Requin), typeof(AnimRequin), typeof(RequinRode));
		AnimRequin anim = shark.GetComponent<AnimRequin>();
		anim.PrefabAnimStart = Level.Prefab("RequinStart", typeof(AnimeStartFinRequin));
		anim.PrefabAnimMove = Level.Prefab("RequinMove", typeof(AnimeStartFinRequin));
		anim.PrefabAnimEnd = Level.Prefab("RequinEnd", typeof(DestroyFinAnime));
		return shark;
	}

	static GameObject Under(GameObject parent, string name)
	{
		foreach (Transform t in parent.transform) if (t.name == name) return t.gameObject;
		return null;
	}

	[Fact]
	public void SharkAppearsInItsManagersBoxCatchesAnimalsAtOnceThenPlaysItsAnimationsWhileTheProwlerFades()
	{
		LoadLevel();
		SpriteRenderer prowler = Level.Make("RequinRode", new Vector3(3, -3, 0), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		GameObject prefab = Shark();
		Manager<ManagerEvent>("ManagerRequin", Vector3.zero, new Vector3(6, 6, 1), m => { m.Prefab_Event = prefab; m.RandomTimerEntre = m.Et = 12f; });
		GameObject animal = Loose();
		while (Find("Requin(Clone)") == null) Host.Step();
		GameObject shark = Find("Requin(Clone)");
		Assert.InRange(Time.time, 12f, 12.1f);
		Assert.True(Mathf.Abs(shark.transform.position.x) <= 3f && Mathf.Abs(shark.transform.position.y) <= 3f);
		Meet(animal, shark, 1.55f);
		Host.Run(0.1f);
		GameObject[] caught = Array.FindAll(GameObject.FindGameObjectsWithTag("HorsEnclos"), go => go.GetComponent<ControlAnimal>().flagAdetruire);
		Assert.Contains(animal, caught);
		Assert.All(caught, go => Assert.Equal(shark.transform.position + new Vector3(-0.15f, 3.3f, 0), go.transform.position));
		Assert.Equal((-10 * caught.Length).ToString(), Score());
		Host.Run(0.3f);
		Assert.True(animal == null);
		Assert.False(shark.collider.enabled);
		Assert.True(prowler.color.a < 0.8f);
		while (Under(shark, "RequinStart(Clone)") == null) Host.Step();
		Assert.InRange(Time.time, 18.5f, 18.6f);
		Host.Step();
		Under(shark, "RequinStart(Clone)").SendMessage("StartEnd");
		Host.Run(0.05f);
		Assert.Null(Under(shark, "RequinStart(Clone)"));
		Under(shark, "RequinMove(Clone)").SendMessage("MoveEnd");
		Host.Step();
		Assert.Null(Under(shark, "RequinMove(Clone)"));
		GameObject end = Under(shark, "RequinEnd(Clone)");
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
		GameObject ice = Level.Prefab("Glacon");
		Level.AnimalDroit.GetComponent<ControlAnimal>().PrefabGlacon = Level.AnimalGauche.GetComponent<ControlAnimal>().PrefabGlacon = ice;
		GameObject animal = Loose();
		GameObject prefab = Level.Prefab("Tempete", typeof(SpriteRenderer), typeof(ParticleSystem), typeof(Fondu), typeof(Tempete));
		prefab.GetComponent<Fondu>().enabled = false;
		prefab.GetComponent<Fondu>().duree = 2f;
		GameObject storm = Spawn(prefab);
		SpawnManager spawner = Find("SpawnManager").GetComponent<SpawnManager>();
		Host.Step();
		Assert.False(Find("ScoreCurrent").guiText.enabled);
		Assert.False(spawner.enabled);
		int loose = GameObject.FindGameObjectsWithTag("HorsEnclos").Length;
		Host.Run(2f);
		Assert.Equal(loose, GameObject.FindGameObjectsWithTag("HorsEnclos").Length);
		Assert.NotNull(Under(animal, "Glacon(Clone)"));
		Assert.False(animal.GetComponent<ControlAnimal>().CanPick);
		Assert.True(spawner.enabled);
		Vector3 at = animal.transform.position;
		Host.Run(1.5f);
		Assert.Equal(at, animal.transform.position);
		Assert.True(Find("ScoreCurrent").guiText.enabled);
		Host.Run(1.6f);
		Assert.True(storm == null);
		Assert.True(GameObject.FindGameObjectsWithTag("HorsEnclos").Length > loose);
		AssertNoScriptError();
	}

	/// <summary>An event as the spawners count it: tagged Events, with a small box.</summary>
	static GameObject Event(string name, Vector3 at, bool prefab = false)
	{
		GameObject go = prefab ? Level.Prefab(name) : Level.Make(name, at);
		go.tag = "Events";
		go.AddComponent<BoxCollider>().isTrigger = true;
		return go;
	}

	static int Count(string name) { return Array.FindAll(GameObject.FindGameObjectsWithTag("Events"), go => go.name == name).Length; }

	[Fact]
	public void BonusSpawnerPutsItsPrefabInItsBoxClearOfOtherEventsUntilThreeAreOut()
	{
		LoadLevel();
		GameObject other = Event("TNT(Clone)", new Vector3(0, 0, 0));
		GameObject gift = Event("CadeauxBronze", Vector3.zero, true);
		Manager<ManagerBonusPiegesEvents>("ManagerBonus", Vector3.zero, new Vector3(3, 3, 1), m => { m.Prefab_ = gift; m.RandomTimerEntre = 2f; m.Et = 3f; });
		while (Count("CadeauxBronze(Clone)") == 0) Host.Step();
		Assert.InRange(Time.time, 2f, 3.1f);
		Vector3 at = Find("CadeauxBronze(Clone)").transform.position;
		Assert.True(Mathf.Abs(at.x) <= 1.5f && Mathf.Abs(at.y) <= 1.5f);
		Assert.True(Vector3.Distance(at, other.transform.position) >= 1f && !Find("CadeauxBronze(Clone)").collider.bounds.Intersects(other.collider.bounds));
		Host.Run(3f);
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
		Assert.True(start == null);
		Assert.NotNull(Under(fx, "EclairMove(Clone)"));
		Host.Run(2f);
		Assert.Null(Under(fx, "EclairMove(Clone)"));
		GameObject end = Under(fx, "EclairEnd(Clone)");
		end.SendMessage("DestroyAnime");
		Host.Step();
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
		float low = 0, high = -9;
		for (int i = 0; i < 600; i++)
		{
			Host.Step();
			float y = pen.transform.position.y;
			low = Mathf.Min(low, y); high = Mathf.Max(high, y);
			Assert.Equal(y > -3.5f ? 1 : -1, Anim(pen).GetInteger("Speed"));
			Assert.Equal(y > -3.5f, bubbles.enableEmission);
		}
		Assert.InRange(low, -4.6f, -4.4f);
		Assert.InRange(high, -0.1f, 0.1f);
		GameObject animal = Loose("AnimalGauche");
		Level.Drag(animal.transform.position, Find("DropEnclosDroit").transform.position);
		Assert.True(AnimeFinMonde.instance.flagFail);
		Vector3 at = pen.transform.position;
		Host.Run(1f);
		Assert.Equal(at, pen.transform.position);
		AssertNoScriptError();
	}

	[Fact]
	public void TurningPlatformsCarryTheAnimalsOnThem()
	{
		LoadLevel();
		GameObject platform = Level.Wall("Plateforme", 0, 0, 3, 3);
		platform.AddComponent<Platform>();
		GameObject animal = Loose();
		animal.transform.position = new Vector3(0, -2.5f, 0);
		animal.transform.eulerAngles = new Vector3(0, 0, 180);
		for (int i = 0; i < 60 && animal.transform.parent == null; i++) Host.Step();
		Assert.Equal(platform.transform, animal.transform.parent);
		float local = animal.transform.localEulerAngles.z, world = animal.transform.eulerAngles.z;
		Host.Run(0.2f);
		Assert.Equal(local, animal.transform.localEulerAngles.z, 1);
		Assert.Equal((world + 24f) % 360f, animal.transform.eulerAngles.z, 1);
		AssertNoScriptError();
	}

	[Fact]
	public void CloudsChangeTheirSpeedNowAndThen()
	{
		LoadLevel();
		Animator clouds = Level.Make("Nuages", Vector3.zero, typeof(Animator), typeof(NuagesWarrior), typeof(AnimationNuages)).GetComponent<Animator>();
		Host.Run(4.4f);
		Assert.Equal(1f, clouds.speed);
		Host.Run(9f);
		Assert.True(Mathf.Abs(clouds.speed - 1f) > 0.15f && Mathf.Abs(clouds.speed) > 0.6f);
		AnimationNuages events = clouds.GetComponent<AnimationNuages>();
		clouds.SendMessage("HalfPast");
		clouds.SendMessage("StartAnimTrue");
		Assert.True(events.isStartAnim && !events.isHalfPast);
		AssertNoScriptError();
	}

	[Fact]
	public void OverlaysOfAHeldAnimalSwapItsSpriteAndShowItsTail()
	{
		LoadLevel();
		foreach (GameObject prefab in new[] { Level.AnimalDroit, Level.AnimalGauche })
		{
			Child(prefab, "PoissonTenu", typeof(SpriteRenderer), typeof(Animator), typeof(MultiAnimPoisson));
			Child(prefab, "Queue", typeof(SpriteRenderer), typeof(Animator), typeof(GereTransparence)).GetComponent<GereTransparence>().alpha = 0.3f;
		}
		GameObject animal = Loose();
		SpriteRenderer body = animal.GetComponent<SpriteRenderer>();
		SpriteRenderer held = Under(animal, "PoissonTenu").GetComponent<SpriteRenderer>(), tail = Under(animal, "Queue").GetComponent<SpriteRenderer>();
		Host.Step();
		Assert.True(body.enabled && !held.enabled && tail.enabled);
		Assert.Equal(0.3f, tail.color.a);
		Input.mousePosition = Level.Screen(animal.transform.position);
		Input.SetMouseButton(true);
		Host.Run(0.1f);
		Assert.True(animal.GetComponent<ControlAnimal>().Picked);
		Assert.True(!body.enabled && held.enabled && !tail.enabled);
		Assert.Equal(1f, tail.color.a);
		Input.SetMouseButton(false);
		Host.Run(0.1f);
		Assert.True(body.enabled && !held.enabled && tail.enabled);
		AssertNoScriptError();
	}
}
