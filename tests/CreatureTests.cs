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
}
