// Bonuses and traps (jobs 13 to 21), each placed in a level as a prefab instance where a loose
// animal walks into it (animals walk down at the start), or with a loose animal moved onto it; the
// engine's triggers, taps and frames do the rest.
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class BonusTests : GameTest
{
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
		GameObject prefab = name.StartsWith("AnimalDroit") ? Level.AnimalDroit : Level.AnimalGauche;
		GameObject a = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		a.name = name;
		a.tag = "HorsEnclos";
		return a;
	}

	/// <summary>A bonus or trap prefab: sprite, sound, animator, a trigger sphere and its script.</summary>
	static T Prefab<T>(string name, float radius = 0.5f) where T : MonoBehaviour
	{
		GameObject p = Level.Prefab(name, typeof(SpriteRenderer), typeof(AudioSource), typeof(Animator));
		p.audio.playOnAwake = false;
		SphereCollider c = p.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = true;
		T script = p.AddComponent<T>();
		FieldInfo f = typeof(T).GetField("PrefabFumeeApparition");
		if (f != null) f.SetValue(script, smoke);
		return script;
	}

	static GameObject Put(Component prefab, float x, float y)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab.gameObject, new Vector3(x, y, 0), Quaternion.identity);
	}

	static string Score { get { return Find("ScoreCurrent").guiText.text; } }

	static bool InPen(GameObject a, string side)
	{
		return a.tag == "Enclos" + side && Find("DropEnclos" + side).collider.bounds.Contains(a.transform.position);
	}

	[Fact]
	public void BronzeGiftPensTheAnimalThatWalksIntoIt()
	{
		Field();
		GameObject gift = Put(Prefab<CadeauxBronze>("CadeauBronze"), 0, -1);
		GameObject a = Loose("AnimalDroit0", 0, 1), b = Loose("AnimalDroit1", -3, 1);
		Host.Run(0.6f);
		Assert.True(InPen(a, "Droit"));
		Assert.False(a.GetComponent<ControlAnimal>().CanPick);
		Assert.Equal("HorsEnclos", b.tag);
		Host.Run(0.5f);
		Assert.True(gift == null);
		AssertNoScriptError();
	}

	[Fact]
	public void SilverGiftPensEveryLooseAnimalOfTheToucherSide()
	{
		Field();
		GameObject gift = Put(Prefab<CadeauxArgent>("CadeauArgent"), 0, -1);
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
		GameObject ice = Level.Prefab("Glacon", typeof(SpriteRenderer), typeof(AudioSource), typeof(BoxCollider), typeof(Touche));
		ice.audio.playOnAwake = false;
		new GameObject("Eclats").AddComponent<ParticleSystem>().transform.parent = ice.transform;
		Level.AnimalDroit.GetComponent<ControlAnimal>().PrefabGlacon = ice;
		Put(Prefab<Cristaux>("Cristaux"), 0, -1);
		GameObject a = Loose("AnimalDroit0", 0, 1);
		Host.Run(0.6f);
		ControlAnimal ca = a.GetComponent<ControlAnimal>();
		Touche block = a.GetComponentInChildren<Touche>();
		Assert.True(ca.isGeler && !ca.IsMoving && !ca.CanPick && block != null);
		Tap(a);
		Tap(a);
		Assert.True(ca.isGeler);
		Tap(a);
		Assert.True(!ca.isGeler && ca.IsMoving && ca.CanPick);
		Vector3 at = a.transform.position;
		Host.Run(1.1f);
		Assert.True(block == null);
		Assert.NotEqual(at, a.transform.position);
		AssertNoScriptError();
	}
}
