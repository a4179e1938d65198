// Bonuses and traps, each placed in a level as a prefab instance where a loose
// animal walks into it (animals walk down at the start), or with a loose animal moved onto it; the
// engine's triggers, taps and frames do the rest.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds each bonus or trap from Level prefabs plus the script under test, clones it into a level
/// whose spawner is off, and checks tags, pen bounds, parents, destruction and the score text after
/// running the engine for set times. Field must come first in every test: it loads the level and
/// refreshes the shared smoke prefab that Prefab and Kinds copy into scripts. Builders make
/// templates; Put clones one at a point, and Loose adds animals that walk down onto it. Kinds feeds
/// the two tests that go over every bonus and trap, and its order lines up with the life table of
/// UnusedBonusesAndTrapsStopAtTheirTime.
/// </summary>
public class BonusTests : GameTest
{
	/// <summary>
	/// Set by Field and read by Prefab and by the tests that give it to the wolf trap and the pad,
	/// so Field has to run before any of them.
	/// </summary>
	static GameObject smoke;

	/// <summary>A level with its spawner off, so that only the test's animals are loose.</summary>
	static void Field(string world = "World1Vache")
	{
		LoadLevel(world);
		Find("SpawnManager").GetComponent<SpawnManager>().enabled = false;
		smoke = Level.Prefab("FumeeApparition");
	}

	/// <summary>A loose animal as SpawnManager leaves one: a copy of its side's prefab, named and tagged.</summary>
	static GameObject Loose(string name, float x, float y)
	{
		// Only the name picks the side: a name starting with AnimalDroit, AnimalDroit9 included,
		// clones the right prefab, and any other name, such as AnimalGauche0, clones the left one.
		GameObject prefab = name.StartsWith("AnimalDroit") ? Level.AnimalDroit : Level.AnimalGauche;
		GameObject a = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		a.name = name;
		// HorsEnclos is what the tests treat as loose; a penned animal is expected to switch to
		// EnclosDroit or EnclosGauche, which InPen checks.
		a.tag = "HorsEnclos";
		return a;
	}

	/// <summary>A bonus or trap prefab: sprite, sound, animator, a trigger sphere and its script.</summary>
	static T Prefab<T>(string name) where T : MonoBehaviour { return (T)Prefab(name, typeof(T)); }
	/// <summary>
	/// Takes the script as a Type so that Kinds can build each prefab from its type alone; the
	/// returned script sits on the new template, and Put clones the whole object it belongs to.
	/// </summary>
	static Component Prefab(string name, Type type)
	{
		GameObject p = Level.Prefab(name, typeof(SpriteRenderer), typeof(AudioSource), typeof(Animator));
		p.audio.playOnAwake = false;
		SphereCollider c = p.AddComponent<SphereCollider>();
		// With the prefab at (0, -1), an animal starting at (0, 1) walks into this sphere, while
		// the tests expect ones started 3 units to the side to walk past it.
		c.radius = 0.5f;
		c.isTrigger = true;
		Component script = p.AddComponent(type);
		// GetField with no binding flags finds only a public field of that name; for scripts
		// without one f stays null and no smoke is set.
		FieldInfo f = type.GetField("PrefabFumeeApparition");
		if (f != null) f.SetValue(script, smoke);
		return script;
	}

	/// <summary>The tornado's script and trigger sit under its root, on layer 17, which drags see through.</summary>
	static GameObject Tornado()
	{
		GameObject root = Level.Prefab("Tornade"), col = new GameObject("TornadeCol");
		// The trigger and script live on the child TornadeCol, so the tornado tests expect a
		// caught animal under TornadeCol rather than under the root.
		col.transform.parent = root.transform;
		col.layer = 17;
		col.AddComponent<SphereCollider>().isTrigger = true;
		col.AddComponent<Tornade>();
		return root;
	}

	/// <summary>The whirlpool: its root pulls, its move animation holds the wide trigger, its end animation frees.</summary>
	static GameObject Whirlpool(float life)
	{
		GameObject root = Level.Prefab("Tourbillon", typeof(AudioSource), typeof(Rigidbody), typeof(Tourbillon), typeof(MultiAnim), typeof(Duree));
		root.audio.playOnAwake = false;
		// How long the pool lives: 1 s in the whirlpool test, 2 s in the rescue test and 5 s in
		// Kinds.
		root.GetComponent<Duree>().Duration = life;
		MultiAnim anim = root.GetComponent<MultiAnim>();
		anim.PrefabAnimStart = Level.Prefab("TourbillonStart", typeof(AnimeStartFin));
		anim.PrefabAnimMove = Level.Prefab("TourbillonMove");
		anim.PrefabAnimMove.layer = 17;
		SphereCollider c = anim.PrefabAnimMove.AddComponent<SphereCollider>();
		// Radius 4 reaches an animal put 3.5 units from the centre, as the whirlpool tests do.
		c.radius = 4;
		c.isTrigger = true;
		anim.PrefabAnimEnd = Level.Prefab("TourbillonFin", typeof(TourbillonEnd));
		return root;
	}

	/// <summary>Puts a whirlpool at the centre and plays its start animation to its end.</summary>
	static GameObject PutWhirlpool(float life)
	{
		GameObject pool = Put(Whirlpool(life).transform, 0, 0);
		// This step lets the new pool create its start animation; without it Find returns null and
		// SendMessage would throw.
		Host.Step();
		Find("TourbillonStart(Clone)").SendMessage("StartEnd");
		// After the start animation has ended, one more step is expected to bring up the move
		// animation that holds the wide trigger.
		Host.Step();
		return pool;
	}

	static GameObject Put(Component prefab, float x, float y)
	{
		// Takes any component, so callers can pass a script or a Transform; the copy always gets
		// identity rotation.
		return (GameObject)UnityEngine.Object.Instantiate(prefab.gameObject, new Vector3(x, y, 0), Quaternion.identity);
	}

	/// <summary>
	/// Compared as text, such as "-10" for one lost animal or "100" after a full pen.
	/// </summary>
	static string Score { get { return Find("ScoreCurrent").guiText.text; } }

	static bool InPen(GameObject a, string side)
	{
		// Needs both the Enclos tag of that side and the animal's position inside that side's
		// DropEnclos collider bounds; a correctly tagged animal left outside the pen fails.
		return a.tag == "Enclos" + side && Find("DropEnclos" + side).collider.bounds.Contains(a.transform.position);
	}

	[Fact]
	public void BronzeGiftPensTheAnimalThatWalksIntoIt()
	{
		Field();
		GameObject gift = Put(Prefab<CadeauxBronze>("CadeauBronze"), 0, -1);
		GameObject a = Loose("AnimalDroit0", 0, 1), b = Loose("AnimalDroit1", -3, 1);
		// Seek makes a sick, as in the crate tests; a sick animal is shown elsewhere to die after
		// five seconds, so a still alive after 6.1 s with Seek gone shows the gift healed it.
		a.AddComponent<Seek>();
		Host.Run(0.6f);
		Assert.True(InPen(a, "Droit"));
		Assert.False(a.GetComponent<ControlAnimal>().CanPick);
		// b starts 3 units to the side, never touches the gift and stays loose.
		Assert.Equal("HorsEnclos", b.tag);
		Host.Run(0.5f);
		Assert.True(gift == null);
		Host.Run(5f);
		Assert.True(a != null && a.GetComponent<Seek>() == null && Score == "0");
		AssertNoScriptError();
	}

	[Fact]
	public void SilverGiftPensEveryLooseAnimalOfTheToucherSide()
	{
		Field();
		GameObject gift = Put(Prefab<CadeauxArgent>("CadeauArgent"), 0, -1);
		// a is the toucher; b is a right animal too but far off, and c is a left one, so only a
		// and b are expected penned.
		GameObject a = Loose("AnimalDroit0", 0, 1), b = Loose("AnimalDroit1", -3, 1), c = Loose("AnimalGauche0", 3, 1);
		Host.Run(0.6f);
		Assert.True(InPen(a, "Droit") && InPen(b, "Droit"));
		Assert.Equal("HorsEnclos", c.tag);
		Host.Run(0.5f);
		Assert.True(gift == null);
		AssertNoScriptError();
	}

	[Fact]
	public void GoldGiftPensEveryLooseAnimal()
	{
		Field();
		GameObject gift = Put(Prefab<CadeauxOr>("CadeauOr"), 0, -1);
		// a, a left animal, touches; b is right, yet every animal is expected penned, each in its
		// own side's pen.
		GameObject a = Loose("AnimalGauche0", 0, 1), b = Loose("AnimalDroit0", -3, 1), c = Loose("AnimalGauche1", 3, 1);
		Host.Run(0.6f);
		Assert.True(InPen(a, "Gauche") && InPen(b, "Droit") && InPen(c, "Gauche"));
		Host.Run(0.5f);
		Assert.True(gift == null);
		AssertNoScriptError();
	}

	[Fact]
	public void CrystalFreezesAnAnimalUnderIceThatTapsBreak()
	{
		Field();
		// The ice block template: Touche handles the taps on its box, and an Eclats particle child
		// is added below.
		GameObject ice = Level.Prefab("Glacon", typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider), typeof(Touche));
		ice.audio.playOnAwake = false;
		new GameObject("Eclats").AddComponent<ParticleSystem>().transform.parent = ice.transform;
		// Only the right animal prefab gets the block, which is enough since this test's only
		// animal is a right one.
		Level.AnimalDroit.GetComponent<ControlAnimal>().PrefabGlacon = ice;
		Put(Prefab<Cristaux>("Cristaux"), 0, -1);
		GameObject a = Loose("AnimalDroit0", 0, 1);
		Host.Run(0.6f);
		ControlAnimal ca = a.GetComponent<ControlAnimal>();
		Touche block = a.GetComponentInChildren<Touche>();
		Assert.True(ca.isGeler && !ca.IsMoving && !ca.CanPick && block != null);
		// After two taps the animal is still frozen; the third frees it, so it moves and can be
		// picked again.
		Tap(a);
		Tap(a);
		Assert.True(ca.isGeler);
		Tap(a);
		Assert.True(!ca.isGeler && ca.IsMoving && ca.CanPick);
		Vector3 at = a.transform.position;
		// Within 1.1 s of the last tap the block is expected gone and the animal to have walked
		// on.
		Host.Run(1.1f);
		Assert.True(block == null);
		Assert.NotEqual(at, a.transform.position);
		AssertNoScriptError();
	}

	[Fact]
	public void CareCrateComesForASickAnimalHealsItAndPensIt()
	{
		Field();
		CaisseSoins crate = Prefab<CaisseSoins>("CaisseSoins");
		// Tagged Events so that the single-event check below counts the crate clone.
		crate.gameObject.tag = "Events";
		GameObject manager = Level.Make("ManagerCaisseSoins", new Vector3(-2, 3, 0));
		manager.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		ManagerBonusPiegesEvents spawner = manager.AddComponent<ManagerBonusPiegesEvents>();
		// Both bounds of the random wait are 0.5 s, so crate timing is fixed.
		spawner.RandomTimerEntre = spawner.Et = 0.5f;
		spawner.Prefab_ = crate.gameObject;
		GameObject a = Loose("AnimalDroit0", 2, 3);
		Loose("AnimalGauche0", -3, 1);
		// No animal is sick yet, so after a second no crate is expected, although the 0.5 s timer
		// has run twice over.
		Host.Run(1f);
		Assert.Null(Find("CaisseSoins(Clone)"));
		a.AddComponent<Seek>();
		Host.Run(1.5f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Events"));
		GameObject box = Find("CaisseSoins(Clone)");
		// Putting a on the crate stands in for the animal walking to it.
		a.transform.position = box.transform.position;
		Host.Run(0.3f);
		// Healing is expected to pen a, take Seek off and clear the animator's Seek flag.
		Assert.True(InPen(a, "Droit") && a.GetComponent<Seek>() == null && !a.GetComponent<Animator>().GetBool("Seek"));
		Assert.True(box == null);
		Host.Run(5f);
		Assert.True(a != null && Score == "0");
		AssertNoScriptError();
	}

	[Fact]
	public void TntBlowsUpTheLooseAnimalsInItsBlast()
	{
		Field();
		GameObject tnt = Put(Prefab<TNT>("TNT"), 0, -1);
		// a walks into the TNT, b is 2.5 units to its side and c is far off at (-3, 4): the blast
		// is expected to take a and b only, -10 each, giving -20.
		GameObject a = Loose("AnimalDroit0", 0, 1), b = Loose("AnimalGauche0", 2.5f, 0), c = Loose("AnimalGauche1", -3, 4);
		Host.Run(0.6f);
		Assert.True(a == null && b == null && c != null);
		Assert.Equal("-20", Score);
		Host.Run(0.8f);
		Assert.True(tnt == null);
		AssertNoScriptError();
	}

	[Fact]
	public void WolfTrapTakesTheFirstLooseAnimal()
	{
		Field();
		PiegeALoup prefab = Prefab<PiegeALoup>("PiegeALoup");
		prefab.Effect = smoke;
		GameObject trap = Put(prefab, 0, -1);
		// b walks 1.5 units behind a in the same column, so a reaches the trap first; the trap is
		// expected to take a only and to leave b alone even 2 s later.
		GameObject a = Loose("AnimalDroit0", 0, 1), b = Loose("AnimalGauche0", 0, 2.5f);
		Host.Run(0.6f);
		Assert.True(a == null && b != null);
		Assert.Equal("-10", Score);
		Host.Run(2f);
		Assert.True(trap == null && b != null);
		Assert.Equal("-10", Score);
		AssertNoScriptError();
	}

	[Fact]
	public void HoleSwallowsThreeAnimalsThenCloses()
	{
		Field();
		GameObject hole = Put(Prefab<Trou>("Trou"), 0, -1);
		// The three walk down one column 1 unit apart and reach the hole in turn; -30 is three
		// times -10.
		GameObject[] fallen = { Loose("AnimalDroit0", 0, 1), Loose("AnimalGauche0", 0, 2), Loose("AnimalDroit1", 0, 3) };
		Host.Run(3f);
		Assert.All(fallen, a => Assert.True(a == null));
		Assert.Equal("-30", Score);
		// Once full, the hole is expected to set its animator's Fin flag and turn its collider
		// off.
		Assert.True(hole.GetComponent<Animator>().GetBool("Fin") && !hole.collider.enabled);
		AssertNoScriptError();
	}

	[Fact]
	public void SpeedPadChangesAnAnimalSpeedForAWhileThenEnds()
	{
		Field();
		SpeedModifier prefab = Prefab<SpeedModifier>("FlaqueEau");
		// Added to the template, so every pad copy has its start, move and end animations.
		MultiAnim anim = prefab.gameObject.AddComponent<MultiAnim>();
		anim.PrefabAnimStart = Level.Prefab("AccelStart", typeof(AnimeStartFin));
		anim.PrefabAnimMove = Level.Prefab("FlaqueMove");
		anim.PrefabAnimEnd = Level.Prefab("AccelEnd");
		GameObject pad = Put(prefab, 0, -1);
		ControlAnimal a = Loose("AnimalDroit0", 0, 1).GetComponent<ControlAnimal>();
		Host.Run(0.6f);
		// Touching the pad raises Speed to 4; untouched animals keep 2, as the last lines and the
		// held-animal test check.
		Assert.Equal(4f, a.Speed);
		Find("AccelStart(Clone)").SendMessage("StartEnd");
		Host.Step();
		// The first pad's move animation is expected to be named with a 1 and the second pad's
		// with a 2, each under its own pad.
		Assert.True(Find("FlaqueMove(Clone)1").transform.parent == pad.transform);
		// A second puddle: its start's end puts its own move under it, and the first one's end still takes only its own away.
		GameObject pad2 = Put(prefab, 5, -4);
		Host.Step();
		Find("AccelStart(Clone)").SendMessage("StartEnd");
		Host.Step();
		GameObject move2 = Find("FlaqueMove(Clone)2");
		Assert.True(move2 != null && move2.transform.parent == pad2.transform);
		// Counts pad's children through Transform's enumeration: the second pad's move must not
		// have landed under the first.
		Assert.Equal(1, pad.transform.Cast<Transform>().Count(t => t.name.StartsWith("FlaqueMove")));
		Host.Run(1.5f);
		// 1.5 s on, the first pad is closed: collider off, end animation out and its own move
		// gone.
		Assert.True(!pad.collider.enabled && Find("AccelEnd(Clone)") != null && Find("FlaqueMove(Clone)1") == null);
		Assert.Equal(4f, a.Speed);
		// With the script's defaults the pad is gone (2 x 2 s) before the animal's 4 s are up.
		Host.Run(2f);
		Assert.True(pad == null && a.Speed == 4f);
		// 0.6 s later the animal's boost ends and Speed is back to 2.
		Host.Run(0.6f);
		Assert.Equal(2f, a.Speed);
		AssertNoScriptError();
	}

	[Fact]
	public void TornadoHoldsAnAnimalAndLosesItAfterTwoAndAHalfSeconds()
	{
		Field();
		Put(Tornado().transform, 0, -1);
		GameObject a = Loose("AnimalDroit0", 0, 1);
		Host.Run(0.6f);
		// The catch parents a to TornadeCol and stops it.
		Assert.True(a.transform.parent == Find("TornadeCol").transform && !a.GetComponent<ControlAnimal>().IsMoving);
		// Still held 2.9 s after it was loosed, and gone by 3.1 s with -10.
		Host.Run(2.3f);
		Assert.True(a != null);
		Host.Run(0.2f);
		Assert.True(a == null);
		Assert.Equal("-10", Score);
		AssertNoScriptError();
	}

	[Fact]
	public void WhirlpoolPullsAnimalsToItsCentreThenLetsThemGo()
	{
		Field();
		GameObject pool = PutWhirlpool(1f);
		// a starts 1.3 from the centre and is lost at once (-10); b starts 3.5 away, inside the
		// wide trigger, and is only pulled in and held.
		GameObject a = Loose("AnimalDroit0", 1.3f, 0), b = Loose("AnimalDroit1", -3.5f, 0);
		Host.Run(0.6f);
		Assert.True(a == null && b.transform.parent == pool.transform && !b.GetComponent<ControlAnimal>().IsMoving);
		Assert.Equal("-10", Score);
		Host.Run(0.6f);
		// By 1.2 s b is let go and walks again, so a drag can pen it.
		Assert.True(b.transform.parent == null && b.GetComponent<ControlAnimal>().IsMoving);
		Level.Drag(b.transform.position, Find("DropEnclosDroit").transform.position);
		Assert.Equal("EnclosDroit", b.tag);
		Host.Run(1f);
		// The 1 s pool is gone by 2.2 s and b outlives it.
		Assert.True(pool == null && b != null);
		AssertNoScriptError();
	}

	/// <summary>Each maker puts one bonus or trap at (0, -1).</summary>
	static Func<GameObject>[] Kinds()
	{
		// plain builds the template when Kinds runs and returns a maker that clones it, using the
		// type's name as the prefab name.
		Func<Type, Func<GameObject>> plain = type => { Component p = Prefab(type.Name, type); return () => Put(p, 0, -1); };
		PiegeALoup trap = Prefab<PiegeALoup>("PiegeALoup");
		trap.Effect = smoke;
		SpeedModifier pad = Prefab<SpeedModifier>("SpeedModifier");
		MultiAnim anim = pad.gameObject.AddComponent<MultiAnim>();
		anim.PrefabAnimStart = anim.PrefabAnimMove = anim.PrefabAnimEnd = smoke;
		GameObject tornado = Tornado();
		// Eleven makers; the first nine line up with the life table in
		// UnusedBonusesAndTrapsStopAtTheirTime, so reordering them shifts those times.
		return new Func<GameObject>[] {
			plain(typeof(CadeauxBronze)), plain(typeof(CadeauxArgent)), plain(typeof(CadeauxOr)), plain(typeof(Cristaux)),
			plain(typeof(CaisseSoins)), plain(typeof(TNT)), plain(typeof(Trou)), () => Put(trap, 0, -1), () => Put(pad, 0, -1),
			() => Put(tornado.transform, 0, -1), () => PutWhirlpool(5f) };
	}

	[Fact]
	public void HeldAnimalsAreSparedByEveryBonusAndTrap()
	{
		Field();
		foreach (Func<GameObject> make in Kinds())
		{
			// Each round puts a sick animal at (-3, 2), grabs it with the mouse and then holds it
			// over the thing at (0, -1) for a second.
			GameObject a = Loose("AnimalDroit0", -3, 2), thing = make();
			a.AddComponent<Seek>();
			Input.mousePosition = Level.Screen(a.transform.position);
			Input.SetMouseButton(true);
			// One step with the button down over the animal picks it up before the mouse moves.
			Host.Step();
			Input.mousePosition = Level.Screen(new Vector3(0, -1, 0));
			Host.Run(1f);
			ControlAnimal ca = a.GetComponent<ControlAnimal>();
			// thing.name in the message tells which kind failed.
			Assert.True(a != null && ca.Picked && a.tag == "HorsEnclos" && a.transform.parent == null, thing.name);
			// Speed 2 is the untouched speed; a changed speed, a freeze, a fall, a lost Seek or a
			// score change would each show the thing acted on the held animal.
			Assert.True(ca.Speed == 2f && !ca.isGeler && !ca.isFalling && a.GetComponent<Seek>() != null && Score == "0", thing.name);
			// Release, remove both and step once, so the next kind starts on a field without them.
			Input.SetMouseButton(false);
			UnityEngine.Object.Destroy(thing);
			UnityEngine.Object.Destroy(a);
			Host.Step();
		}
		AssertNoScriptError();
	}

	[Fact]
	public void UnusedBonusesAndTrapsStopAtTheirTime()
	{
		Field();
		Func<GameObject>[] kinds = Kinds();
		// Gifts, crystal, TNT, hole, trap and pad close at their time; the crate goes (at once with no sick animal).
		float[] life = { 2f, 2f, 2f, 10f, 1.2f, 2f, 4f, 4f, 2f };
		for (int i = 0; i < life.Length; i++)
		{
			GameObject thing = kinds[i]();
			// Kept before running, because once the thing is destroyed it compares equal to null;
			// the second check reads trigger only while thing still exists.
			Collider trigger = thing.collider;
			// Each thing is checked 0.1 s before and after its time: TNT must be alive with its
			// trigger on at 1.9 s, and gone or off at 2.1 s.
			Host.Run(life[i] - 0.1f);
			Assert.True(thing != null && trigger.enabled, thing.name);
			Host.Run(0.2f);
			Assert.True(thing == null || !trigger.enabled, thing.name);
		}
		AssertNoScriptError();
	}

	[Fact]
	public void SickAnimalDiesAfterFiveSecondsAndTheCrateGoesAtItsTime()
	{
		Field();
		// The sick animal and a healthy left one start 3 units either side, away from the crate at
		// (0, 3).
		GameObject sick = Loose("AnimalDroit0", -3, 0);
		sick.AddComponent<Seek>();
		Loose("AnimalGauche0", 3, 0);
		GameObject crate = Put(Prefab<CaisseSoins>("CaisseSoins"), 0, 3);
		// The unused crate lasts past 2.9 s and is gone by 3.3 s.
		Host.Run(2.9f);
		Assert.True(crate != null);
		Host.Run(0.4f);
		Assert.True(crate == null);
		// The sick animal lives past 4.9 s and is gone by 5.1 s, leaving the DisparitionMalade
		// effect and -10.
		Host.Run(1.6f);
		Assert.True(sick != null);
		Host.Run(0.2f);
		Assert.True(sick == null && Find("DisparitionMalade(Clone)") != null);
		Assert.Equal("-10", Score);
		AssertNoScriptError();
	}

	static void AssertCielPen(GameObject a, string side)
	{
		Transform pen = Find("DropEnclos" + side).transform;
		Vector3 d = a.transform.position - pen.position;
		// bPrisCadeau on MouseDrag marks the animal as placed by a gift.
		Assert.True(a.transform.parent == pen && a.tag == "Enclos" + side && a.GetComponent<MouseDrag>().bPrisCadeau, a.name);
		// Each axis within 1.5 of the pen centre, and a lossy scale of 1/1.5, about 0.667, within
		// 1e-4.
		Assert.True(Mathf.Abs(d.x) <= 1.5f && Mathf.Abs(d.y) <= 1.5f && Mathf.Abs(a.transform.lossyScale.x - 1 / 1.5f) < 1e-4f, a.name);
		Assert.True(!a.collider.enabled && !a.GetComponent<ControlAnimal>().IsMoving, a.name);
	}

	[Fact]
	public void OnWorld8CielGiftedAnimalsAreScatteredShrunkAndParentedToThePen()
	{
		Field("World8Ciel");
		Type[] gifts = { typeof(CadeauxBronze), typeof(CadeauxArgent), typeof(CadeauxOr) };
		string[] sides = { "Droit", "Gauche", "Gauche" };
		for (int i = 0; i < 3; i++)
		{
			Put(Prefab(gifts[i].Name, gifts[i]), 0, -1);
			// Trace: round 0 puts bronze with AnimalDroit0, round 1 silver with AnimalGauche1, and
			// round 2 gold with AnimalGauche2 plus AnimalDroit9 at (3, 1), which must be penned on
			// the right although it touches nothing.
			GameObject a = Loose("Animal" + sides[i] + i, 0, 1), other = i == 2 ? Loose("AnimalDroit9", 3, 1) : null;
			Host.Run(0.6f);
			AssertCielPen(a, sides[i]);
			// other is null in the first two rounds, so only the gold round checks it.
			if (other) AssertCielPen(other, "Droit");
		}
		AssertNoScriptError();
	}

	[Fact]
	public void GiftedAnimalsCountAsCorrectDropsTowardAFullPen()
	{
		Field();
		// Counts the right animals the level already has penned.
		int penned = GameObject.FindGameObjectsWithTag("EnclosDroit").Length;
		Put(Prefab<CadeauxOr>("CadeauOr"), 0, -1);
		Loose("AnimalDroit0", 0, 1);
		// Brings the right pen to ten: with 3 already penned, AnimalDroit0 plus i = 1 to 6 makes
		// seven more, 0.7 apart along y = 3.
		for (int i = 1; i < 10 - penned; i++) Loose("AnimalDroit" + i, -3.5f + i * 0.7f, 3);
		Host.Run(0.6f);
		// Ten penned on the right is expected to empty the pen and to add 100 both to the score
		// and to the ScoreCombo preference.
		Assert.Empty(GameObject.FindGameObjectsWithTag("EnclosDroit"));
		Assert.Equal("100", Score);
		Assert.True(PlayerPrefs.GetInt("ScoreCombo") >= 100);
		AssertNoScriptError();
	}

	[Fact]
	public void AnAnimalTakenOutOfATornadoOrWhirlpoolInTimeIsSaved()
	{
		Field();
		GameObject tornado = Tornado();
		// The tornado round runs first; the tornado template is built once, before the loop.
		foreach (bool pool in new[] { false, true })
		{
			// In the pool round the animal starts 3.5 from the centre, inside the wide trigger but
			// clear of the centre, where animals are lost.
			GameObject a = Loose(pool ? "AnimalDroit1" : "AnimalDroit0", pool ? -3.5f : 0, pool ? 0 : 1);
			GameObject thing = pool ? PutWhirlpool(2f) : Put(tornado.transform, 0, -1);
			Host.Run(0.6f);
			Assert.True(a.transform.parent != null && !a.GetComponent<ControlAnimal>().IsMoving);
			// Dragging the held animal to the right pen within 0.6 s saves it: three seconds later
			// it is penned, unparented and the score is still 0.
			Level.Drag(a.transform.position, Find("DropEnclosDroit").transform.position);
			Host.Run(3f);
			Assert.True(a != null && a.tag == "EnclosDroit" && a.transform.parent == null);
			Assert.Equal("0", Score);
			UnityEngine.Object.Destroy(thing);
		}
		AssertNoScriptError();
	}
}
