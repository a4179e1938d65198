// Playing a level: spawning, wandering, neglect, drag and drop, full pens and
// combos, wrong pen, holes, score popups, the level's end, the score screen and its buttons, pause.
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Drives whole levels through the test host and checks the results. Each fact loads a scene
/// through Load, ScreenLevel or LoadLevel, then steps or runs the game clock and sets pointer input
/// or makes prefabs. It then asserts on tags, components, the score text and saved PlayerPrefs. The
/// helpers look objects up afresh through Find, Tagged and MenuScore.instance, so they only work
/// after a scene is loaded. Loose steps the clock itself, so later timings count from wherever it
/// stopped. Score-screen facts make the screen with EndWith and wait on CountedScreen before
/// reading saved values, and every fact ends with AssertNoScriptError.
/// </summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Only active objects come back. Loose animals carry HorsEnclos, and penned ones carry
	/// EnclosGauche or EnclosDroit.
	/// </summary>
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	/// <summary>
	/// Looked up again on each read, so ManagerAnimation must be in the loaded scene. Its flags
	/// (flagstop, flagFail and the others) tell how the level ended.
	/// </summary>
	static AnimeFinMonde End { get { return Find("ManagerAnimation").GetComponent<AnimeFinMonde>(); } }
	/// <summary>
	/// The score as shown text, so callers compare it with strings such as "0", "50" or "-10".
	/// </summary>
	static string Score { get { return Find("ScoreCurrent").guiText.text; } }
	/// <summary>
	/// Reads the named bool from the animal's Animator. The facts use it for Clignote and Explose.
	/// </summary>
	static bool Told(GameObject animal, string trigger) { return animal.GetComponent<Animator>().GetBool(trigger); }

	// Builds the level with something more in its scene, and runs its first frame.
	static void Load(string world, Action more)
	{
		// The build and `more` run inside the scene callback, so `more` can change SpawnManager
		// fields or prefabs before the Step below runs the level's first frame.
		Host.RegisterScene(world, () => { Level.Build(); more(); });
		Host.LoadScene(world);
		Host.Step();
	}

	// World1Vache with something more in its scene.
	static void ScreenLevel(Action more = null) { Load("World1Vache", more ?? (() => { })); }

	// Steps until a loose animal of that side (and sick, if asked) walks in the middle of the field.
	static GameObject Loose(string side, bool sick = false)
	{
		// Gives up after 6000 frames with an exception rather than stepping forever. The 3.5 bound
		// on both axes keeps the chosen animal inside the field, clear of the pens that lie beyond
		// x 4.5.
		for (int frame = 0; frame < 6000; frame++)
		{
			// Loose("") matches either side, since every animal name starts with "Animal". With
			// sick set, only an animal carrying a Seek component counts.
			foreach (GameObject go in Tagged("HorsEnclos"))
				if (go.name.StartsWith("Animal" + side) && Mathf.Abs(go.transform.position.x) < 3.5f && Mathf.Abs(go.transform.position.y) < 3.5f
					&& (!sick || go.GetComponent<Seek>()))
					return go;
			// Each failed check costs one frame, so game time moves on while Loose waits.
			Host.Step();
		}
		throw new Exception("no loose animal " + side);
	}

	/// <summary>
	/// The target is the object named DropEnclos plus the side, for example DropEnclosGauche.
	/// Callers check the animal's tag right after this call.
	/// </summary>
	static void DropIn(GameObject animal, string pen) { Level.Drag(animal.transform.position, Find("DropEnclos" + pen).transform.position); }

	/// <summary>
	/// Keys ending in 1 hold the Fun thresholds. With 20, 100 and 200, a score of 190 reaches
	/// bronze and silver but not gold, and the saved medal is 2.
	/// </summary>
	static void FunThresholds(int bronze, int silver, int gold)
	{
		PlayerPrefs.SetString("Mode", "Fun");
		PlayerPrefs.SetInt("ValueMedailleBronzeFun1", bronze);
		PlayerPrefs.SetInt("ValueMedailleArgentFun1", silver);
		PlayerPrefs.SetInt("ValueMedailleOrFun1", gold);
	}

	// Runs the score screen until it has counted and saved, and a frame more.
	static MenuScore CountedScreen()
	{
		// MenuScore.instance is checked before bScoreFini, so the wait also covers frames in which
		// the screen does not exist yet.
		for (int frame = 0; frame < 3000 && !(MenuScore.instance && MenuScore.instance.bScoreFini); frame++) Host.Step();
		Assert.True(MenuScore.instance.bScoreFini);
		// Callers read saved PlayerPrefs and the button colliders only after this extra frame.
		Host.Step();
		return MenuScore.instance;
	}

	[Fact]
	public void SpawningFillsThePensThenSendsAnimalsThroughTheGatesAtTheTablesRate()
	{
		// Entry 1 of both spawn tables is set to 4 before the first frame runs. The spawn times
		// checked below follow from that value.
		Load("World1Vache", () => { SpawnManager spawner = Find("SpawnManager").GetComponent<SpawnManager>(); spawner.TempDebit[1] = spawner.TempAvantDelai[1] = 4; });
		GameObject[] left = Tagged("EnclosGauche"), right = Tagged("EnclosDroit");
		// Four or five animals start penned, each beyond x 4.5 on its own side and on layer 9.
		Assert.InRange(left.Length + right.Length, 4, 5);
		foreach (GameObject go in left) Assert.True(go.name.StartsWith("AnimalGauche") && go.transform.position.x < -4.5f && go.layer == 9);
		foreach (GameObject go in right) Assert.True(go.name.StartsWith("AnimalDroit") && go.transform.position.x > 4.5f && go.layer == 9);
		// After 2.1 s exactly one animal is out, and it is still beyond y 5.5.
		Host.Run(2.1f);
		Assert.Single(Tagged("HorsEnclos"));
		Assert.True(Mathf.Abs(Tagged("HorsEnclos")[0].transform.position.y) > 5.5f);
		// One every 2 s until 4 s, then two every 1.5 s: at 2, 4, 5.5, 7 and 8.6 s.
		foreach (int[] c in new[] { new[] { 5, 2 }, new[] { 6, 4 }, new[] { 9, 8 } })
		{
			// Runs to absolute times 5, 6 and 9 s. At 5 s two have come out (at 2 and 4 s). At 6 s
			// there are four (two more at 5.5 s). At 9 s there are eight (two at 7 s and two at
			// 8.6 s).
			Host.Run(c[0] - Time.time);
			Assert.Equal(c[1], Tagged("HorsEnclos").Length);
		}
		// Spawned names end in a single digit from 0 to 7.
		Assert.All(Tagged("HorsEnclos"), go => Assert.Matches("^Animal(Droit|Gauche)[0-7]$", go.name));
		AssertNoScriptError();
	}

	[Fact]
	public void AnimalsWalkAtTheSavedSpeedAndStayInTheField()
	{
		// A saved Speed of 1 gives ControlAnimal.Speed 3, as the assert below checks.
		PlayerPrefs.SetInt("Speed", 1);
		LoadLevel();
		GameObject animal = Loose("Gauche");
		Assert.Equal(3f, animal.GetComponent<ControlAnimal>().Speed);
		Vector3 from = animal.transform.position;
		Host.Step();
		// 0.05 is 3 units per second over a 1/60 s frame, checked to three decimals.
		Assert.Equal(0.05f, Vector3.Distance(from, animal.transform.position), 3);
		// Time.time is absolute, so the field check lasts until 15 s of game time, however long
		// Loose waited.
		while (Time.time < 15f)
		{
			Host.Step();
			foreach (GameObject go in Tagged("HorsEnclos"))
			{
				// Out of its gate's box, an animal stays in the field, out of the pens.
				Vector3 p = go.transform.position;
				ControlAnimal c = go.GetComponent<ControlAnimal>();
				bool box = c.DansBoxBas || c.DansBoxHaut;
				// In a gate box an animal must be beyond y 4. Outside the box it must be within x
				// 8.3 and y 5, and outside the pen rectangles (beyond x 4.5 with y under 2).
				Assert.True(box ? Mathf.Abs(p.y) > 4f : Mathf.Abs(p.x) < 8.3f && Mathf.Abs(p.y) < 5f && !(Mathf.Abs(p.x) > 4.5f && Mathf.Abs(p.y) < 2f));
			}
		}
		AssertNoScriptError();
	}

	[Fact]
	public void ANeglectedAnimalBlinksThenExplodesAndTheScoreScreenCountsTheScore()
	{
		FunThresholds(20, 100, 200);
		LoadLevel();
		// One +50 popup gives the score of 50 that the score screen later counts out.
		Object.Instantiate(Level.PlusCinquante);
		while (Tagged("HorsEnclos").Length == 0) Host.Step();
		GameObject animal = Tagged("HorsEnclos")[0];
		// Measured from when the first animal comes out, it blinks between 14.9 and 15.1 s, and
		// explodes and ends the level between 19.9 and 20.1 s.
		Host.Run(14.9f);
		Assert.False(Told(animal, "Clignote"));
		Host.Run(0.2f);
		Assert.True(Told(animal, "Clignote"));
		Host.Run(4.8f);
		Assert.False(End.flagstop);
		Host.Run(0.2f);
		Assert.True(End.flagstop && End.flagExploseHorsEnclos && Told(animal, "Explose"));
		Assert.Equal("50", CountedScreen().ScoreTotal.guiText.text);
		// The save key is the world, the mode and 0, so this score lands under
		// ScoreWorld1VacheFun0.
		Assert.Equal(50, PlayerPrefs.GetInt("ScoreWorld1VacheFun0"));
		AssertNoScriptError();
	}

	// A loose animal where the spawner would have sent it, named as it names them.
	static GameObject Put(string side, Vector3 at)
	{
		// Made directly at the point given, with no walk through a gate. The suffix 99 lies
		// outside the 0 to 7 range the spawner uses.
		GameObject go = (GameObject)Object.Instantiate(side == "Gauche" ? Level.AnimalGauche : Level.AnimalDroit, at, Quaternion.identity);
		go.tag = "HorsEnclos";
		go.name = "Animal" + side + "99";
		return go;
	}

	[Fact]
	public void APressLiftsAnAnimalThatSettlesInItsPenOrWalksOn()
	{
		LoadLevel();
		GameObject animal = Loose("Gauche");
		ControlAnimal control = animal.GetComponent<ControlAnimal>();
		// Level.Screen turns a world point into a pointer position for Input.
		Input.mousePosition = Level.Screen(animal.transform.position);
		Input.SetMouseButton(true);
		Host.Step();
		// A press lifts the animal. It stops walking, moves to layer 13 and doubles its scale.
		Assert.True(control.Picked && !control.IsMoving && animal.layer == 13);
		Assert.Equal(2f, animal.transform.localScale.x);
		Vector3 to = new Vector3(-2, 1, 0);
		Input.mousePosition = Level.Screen(to);
		Host.Step();
		// A held animal follows the pointer to within 0.01 in a single frame.
		Assert.True(Vector3.Distance(to, animal.transform.position) < 0.01f);
		Input.SetMouseButton(false);
		Host.Step();
		// Released outside a pen, it walks on from layer 10 at scale 1, can still be picked and
		// keeps the HorsEnclos tag.
		Assert.True(!control.Picked && control.IsMoving && control.CanPick && animal.layer == 10 && animal.tag == "HorsEnclos");
		Assert.Equal(1f, animal.transform.localScale.x);
		DropIn(animal, "Gauche");
		// A drop in its own pen retags it, puts it on layer 9 and stops further picking, but it
		// keeps walking inside the pen.
		Assert.True(animal.tag == "EnclosGauche" && animal.layer == 9 && !control.CanPick && control.IsMoving);
		// A drag on a penned animal does not move it out of the pen.
		Level.Drag(animal.transform.position, Vector3.zero);
		Assert.True(animal.transform.position.x < -4.5f && !control.Picked);
		AssertNoScriptError();
	}

	[Fact]
	public void TheTenthAnimalClearsItsPenForTenPointsEach()
	{
		LoadLevel();
		// Each animal goes into its own side's pen until the shown score first changes from "0".
		while (Score == "0")
		{
			GameObject animal = Loose("");
			DropIn(animal, animal.name.StartsWith("AnimalGauche") ? "Gauche" : "Droit");
			Host.Step();
		}
		// The first change is straight to 100: ten animals at ten points each, with one
		// ScoreAnimal per animal.
		Assert.Equal("100", Score);
		Assert.Equal(10, Object.FindObjectsOfType(typeof(ScoreAnimal)).Length);
		// The pen that filled is emptied, so at least one of the two pen tags has no objects.
		Assert.True(Tagged("EnclosGauche").Length == 0 || Tagged("EnclosDroit").Length == 0);
		AssertNoScriptError();
	}

	[Fact]
	public void AnAnimalInTheWrongPenFailsTheLevelAndTheScoreScreenCountsTheScore()
	{
		FunThresholds(20, 100, 200);
		LoadLevel();
		Object.Instantiate(Level.PlusCinquante);
		// The left pen's animals are taken before the drop, since each must be told to explode
		// afterwards.
		GameObject[] penned = Tagged("EnclosGauche");
		// A right animal in the left pen sets flagFail, flagDetruitEnclosGauche and flagstop at
		// once.
		DropIn(Loose("Droit"), "Gauche");
		Assert.True(End.flagFail && End.flagDetruitEnclosGauche && End.flagstop);
		foreach (GameObject go in penned) Assert.True(Told(go, "Explose"));
		Assert.Equal("50", CountedScreen().ScoreTotal.guiText.text);
		Assert.Equal(50, PlayerPrefs.GetInt("ScoreWorld1VacheFun0"));
		AssertNoScriptError();
	}

	[Fact]
	public void AnAnimalLetGoOverAHoleShrinksAwayAndCostsTenWithASplashOnIce()
	{
		// Both worlds run the same steps, and only World4Glace is expected to show a splash.
		foreach (string world in new[] { "World1Vache", "World4Glace" })
		{
			Load(world, () =>
			{
				Level.Make("Trou", new Vector3(-2, -3, 0), typeof(SpriteRenderer)).tag = "Trou";
				// Both worlds get the Plouf prefab, so whether the splash appears depends on the
				// world alone.
				Level.AnimalGauche.GetComponent<MouseDrag>().PrefabPlouf = Level.Prefab("Plouf");
			});
			GameObject animal = Loose("Gauche");
			Level.Drag(animal.transform.position, Find("Trou").transform.position);
			// Within 1 s the animal has shrunk below scale 1.5 and cannot be picked. By 3 s it is
			// gone, a -10 popup exists and the fresh level's score reads -10 in red.
			Host.Run(1f);
			Assert.True(animal && animal.transform.localScale.x < 1.5f && !animal.GetComponent<ControlAnimal>().CanPick);
			Host.Run(2f);
			Assert.False(animal);
			Assert.True(Find("-10(Clone)"));
			Assert.Equal(world == "World4Glace", (bool)Find("Plouf(Clone)"));
			Assert.True(Score == "-10" && Find("ScoreCurrent").guiText.color == Color.red);
		}
		AssertNoScriptError();
	}

	[Fact]
	public void ScorePopupsChangeTheScoreAndItsColour()
	{
		LoadLevel();
		GUIText text = Find("ScoreCurrent").guiText;
		GameObject plus = (GameObject)Object.Instantiate(Level.PlusCinquante);
		// One frame applies the +50. The text is greenish at 0.4 s and white again by 1 s.
		Host.Step();
		Assert.Equal("50", text.text);
		Host.Run(0.4f);
		Assert.True(text.color.g == 1f && text.color.r < 0.2f);
		Host.Run(0.6f);
		Assert.Equal(Color.white, text.color);
		Host.Run(2.1f);
		// The popup has removed itself about 3.1 s after it was made.
		Assert.False(plus);
		GameObject minus = (GameObject)Object.Instantiate(Level.MoinsDix);
		// Six -10 popups in one frame take 50 down to -10 (50 - 60). Each popup's renderer stays
		// off for its first frame and is on after 1 s.
		for (int n = 0; n < 5; n++) Object.Instantiate(Level.MoinsDix);
		Host.Step();
		Assert.True(text.text == "-10" && !minus.renderer.enabled);
		Host.Run(1f);
		Assert.True(minus.renderer.enabled);
		Assert.Equal(Color.red, text.color);
		AssertNoScriptError();
	}

	[Fact]
	public void AnEndStopsEveryAnimalEvenAHeldOneHoldsTheClocksAndBringsTheScoreScreenOnce()
	{
		LoadLevel();
		// The right animal is made to explode while the left one is held.
		GameObject neglected = Loose("Droit"), held = Loose("Gauche");
		Input.mousePosition = Level.Screen(held.transform.position);
		Input.SetMouseButton(true);
		Host.Step();
		Assert.True(held.GetComponent<ControlAnimal>().Picked);
		// With TimeDepartExplosion at 0, the next frame explodes the right animal and ends the
		// level.
		neglected.GetComponent<ControlAnimal>().TimeDepartExplosion = 0;
		Host.Step();
		Assert.True(End.flagstop && Told(neglected, "Explose"));
		GameObject[] loose = Tagged("HorsEnclos");
		// Positions are kept to show later that nothing moves after the end.
		Vector3[] at = Array.ConvertAll(loose, go => go.transform.position);
		foreach (string tag in new[] { "HorsEnclos", "EnclosGauche", "EnclosDroit" })
			foreach (GameObject go in Tagged(tag)) Assert.False(go.GetComponent<ControlAnimal>().IsMoving || go.GetComponent<ControlAnimal>().CanPick);
		// The score screen appears between 1.9 and 2.1 s after the end.
		Host.Run(1.9f);
		Assert.False(MenuScore.instance);
		Host.Run(0.2f);
		Assert.True(MenuScore.instance);
		// Let go after the end, then pressed again, the held animal stays put.
		Input.SetMouseButton(false);
		Host.Step();
		Input.SetMouseButton(true);
		Host.Step();
		// After the end, releasing and pressing again over the held animal does not pick it.
		Assert.False(held.GetComponent<ControlAnimal>().Picked);
		Input.SetMouseButton(false);
		// Over 25 s more, no second MenuScore appears, no loose animal is removed or moves, and
		// none blinks. Only the neglected animal has flagFinNiveau set.
		Host.Run(25f);
		Assert.Single(Object.FindObjectsOfType(typeof(MenuScore)));
		Assert.Equal(loose.Length, Tagged("HorsEnclos").Length);
		for (int n = 0; n < loose.Length; n++)
		{
			Assert.Equal(at[n], loose[n].transform.position);
			Assert.False(Told(loose[n], "Clignote") || (loose[n] != neglected && loose[n].GetComponent<ControlAnimal>().flagFinNiveau));
		}
		AssertNoScriptError();
	}

	// The level's score from popups, then the score screen as the level's end brings it.
	static void EndWith(int fifties)
	{
		// Each popup adds 50, one Step applies them all, and then the score screen prefab is made.
		for (int n = 0; n < fifties; n++) Object.Instantiate(Level.PlusCinquante);
		Host.Step();
		Object.Instantiate(Level.ScoreScreen);
	}

	[Fact]
	public void TheScoreScreenCountsShowsMedalsSavesAndAsksForAnAd()
	{
		FunThresholds(20, 100, 200);
		// An ads object with TempsAffichageImage at 0 is added, so the ad request below is made.
		ScreenLevel(() => Level.Make("UnityAdsPub", Vector3.zero, typeof(ControlePubUnityAds)).GetComponent<ControlePubUnityAds>().TempsAffichageImage = 0);
		Host.Run(1.1f);
		// Four quick left drops raise ScoreCombo to 40, as in the combo table further down.
		for (int n = 0; n < 4; n++) DropIn(Put("Gauche", new Vector3(-3, 0, 0)), "Gauche");
		Assert.Equal(40, PlayerPrefs.GetInt("ScoreCombo"));
		// Three popups give 150, and the combo's 40 brings the counted total to 190.
		EndWith(3);
		Host.Step();
		// The medal, 2, is already saved one frame after the screen appears, before the count
		// ends.
		Assert.Equal(2, PlayerPrefs.GetInt("MedailleWorld1VacheFun0"));
		MenuScore menu = CountedScreen();
		Assert.Equal("190", menu.ScoreTotal.guiText.text);
		// 190 reaches bronze at 20 and silver at 100 but not gold at 200, and it is a new high
		// score.
		Assert.True(menu.MedailleBronze.activeSelf && menu.MedailleArgent.activeSelf && !menu.MedailleOr.activeSelf && menu.HiScore.activeSelf);
		Assert.Equal(190, PlayerPrefs.GetInt("ScoreWorld1VacheFun0"));
		Assert.Equal(2, PlayerPrefs.GetInt("MedailleWorld1VacheFun0"));
		// Once saved, ScoreCombo is reset to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("ScoreCombo"));
		Assert.Equal(new[] { "pictureZone" }, UnityEngine.Advertisements.Advertisement.shownZones);
		Assert.All(menu.BoutonsMenuScore, b => Assert.True(b.collider.enabled));
		// When counting is over, every button's collider is on and the EndScore collider is off.
		Assert.False(Find("EndScore").collider.enabled);
		AssertNoScriptError();
	}

	// A part of the score screen prefab, in front of the field.
	static GameObject Part(string name, float x, float y, params Type[] types)
	{
		// Parented to the prefab, so every score screen made from it carries this object.
		GameObject go = new GameObject(name);
		go.transform.parent = Level.ScoreScreen.transform;
		go.transform.position = new Vector3(x, y, -5);
		foreach (Type type in types) go.AddComponent(type);
		return go;
	}

	// The score screen's three buttons tagged and set apart, its shop page with the open and
	// return buttons, and the remove-ads box.
	static void ScreenButtons()
	{
		MenuScore menu = Level.ScoreScreen.GetComponent<MenuScore>();
		for (int n = 0; n < 3; n++)
		{
			// The three buttons share the tag and sit at x -3, 0 and 3, at y -3.
			menu.BoutonsMenuScore[n].tag = "BoutonAcceuil";
			menu.BoutonsMenuScore[n].transform.position = new Vector3(3 * n - 3, -3, -5);
		}
		// The medal gets a SpriteRenderer so the shop buttons can hide and show it.
		SpriteRenderer[] medal = { menu.MedailleBronze.AddComponent<SpriteRenderer>() };
		Part("PageShop", 0, 0);
		PageShopScore open = Part("BoutonShop", -3, 3, typeof(BoxCollider), typeof(PageShopScore)).GetComponent<PageShopScore>();
		PageShopScoreRetour back = Part("BoutonRetourShop", 3, 3, typeof(BoxCollider), typeof(PageShopScoreRetour)).GetComponent<PageShopScoreRetour>();
		// Both shop buttons act on the same score text, medal list and next button collider.
		open.scoreAdd = back.scoreAdd = menu.ScoreTotal;
		open.goMedaille = back.goMedaille = medal;
		open.boxNextButton = back.boxNextButton = menu.BoutonsMenuScore[1].GetComponent<BoxCollider>();
		Part("BoxRemoveAds", 0, 3, typeof(BoxCollider), typeof(BoxRemoveAds));
	}

	[Fact]
	public void ScoreScreenButtonsTurnOnWhenAllowedOpenAndCloseTheShopHideTheAdsAndRestart()
	{
		FunThresholds(20, 100, 200);
		ScreenLevel(ScreenButtons);
		EndWith(1);
		Host.Step();
		MenuScore menu = MenuScore.instance;
		Func<bool[]> on = () => Array.ConvertAll(menu.BoutonsMenuScore, b => b.collider.enabled);
		// All the buttons start off. After 2.1 s only the first is on, and all three are on once
		// counting ends.
		Assert.Equal(new[] { false, false, false }, on());
		Host.Run(2.1f);
		Assert.Equal(new[] { true, false, false }, on());
		CountedScreen();
		Assert.Equal(new[] { true, true, true }, on());
		// Opening the shop hides the score and the medal and turns every button off. The return
		// button undoes all three.
		Tap(Find("BoutonShop"));
		Assert.True(Find("PageShop") && Find("BoutonRetourShop"));
		Assert.False(menu.ScoreTotal.guiText.enabled || menu.MedailleBronze.renderer.enabled);
		Assert.Equal(new[] { false, false, false }, on());
		Tap(Find("BoutonRetourShop"));
		Assert.False(Find("PageShop") || Find("BoutonRetourShop"));
		Assert.True(menu.ScoreTotal.guiText.enabled && menu.MedailleBronze.renderer.enabled);
		Assert.Equal(new[] { true, true, true }, on());
		// Tapped, the remove-ads box removes itself.
		Tap(Find("BoxRemoveAds"));
		Assert.False(Find("BoxRemoveAds"));
		// The first end button reloads World1Vache with no score screen and a score of "0".
		Tap(Find("BoutonFindePartie_1"));
		Assert.Equal("World1Vache", Application.loadedLevelName);
		Assert.False(MenuScore.instance);
		Assert.Equal("0", Score);
		AssertNoScriptError();
	}

	[Fact]
	public void ThePauseButtonStopsTheClocksCoroutinesAndPickingUntilPressedAgain()
	{
		LoadLevel();
		GameObject animal = Loose("Gauche");
		GameObject minus = (GameObject)Object.Instantiate(Level.MoinsDix);
		// One frame in, the -10 popup's renderer is off, as seen in the popup test.
		Host.Step();
		Tap(Find("BoutonPause"));
		AnimationPause pause = Find("BoutonPause").GetComponent<AnimationPause>();
		// A single tap pauses and sets timeScale to 0.
		Assert.True(pause.paused && Time.timeScale == 0f);
		Vector3 at = animal.transform.position;
		float time = Time.time;
		int loose = Tagged("HorsEnclos").Length;
		// During 3 s of pause, the animal, Time.time and the loose count do not change. A drag
		// neither lifts nor pens the animal, and the popup stays hidden.
		Host.Run(3f);
		DropIn(animal, "Gauche");
		Assert.True(at == animal.transform.position && time == Time.time && loose == Tagged("HorsEnclos").Length);
		Assert.False(animal.GetComponent<ControlAnimal>().Picked || minus.renderer.enabled);
		// A second tap resumes, and within 0.6 s the animal moves and the popup shows.
		Tap(Find("BoutonPause"));
		Assert.True(!pause.paused && Time.timeScale == 1f);
		Host.Run(0.6f);
		Assert.True(animal.transform.position != at && minus.renderer.enabled);
		AssertNoScriptError();
	}

	[Fact]
	public void TheMusicButtonPausesAndResumesTheGameTrack()
	{
		// Accueil is loaded first, so the Music object already exists when the level loads.
		Host.RegisterScene("Accueil", MakeMusic);
		Host.LoadScene("Accueil");
		Host.Step();
		Load("World1Vache", () => Level.Make("BoutonMusique", new Vector3(-7.5f, 4.3f, -5), typeof(BoxCollider), typeof(PauseMusic)));
		// The test expects the game track under this name once the level is loaded, marked in game
		// and playing.
		AudioSource track = Find("Tidy up 3 Global").audio;
		Assert.True(Music.instance.isInGame && track.isPlaying);
		Tap(Find("BoutonMusique"));
		Assert.True(Music.instance.pause && !track.isPlaying);
		Tap(Find("BoutonMusique"));
		Assert.True(!Music.instance.pause && track.isPlaying);
		AssertNoScriptError();
	}

	[Fact]
	public void CombosComeFromCorrectDropsLessThanASecondApartOnOneSide()
	{
		LoadLevel();
		Host.Run(1.1f);
		// ScoreCombo is a running total. The streak adds 40 at its 4th drop, 60 at the 6th (100),
		// 80 at the 8th (180) and 100 at the 11th (280).
		int[] combo = { 0, 0, 0, 40, 40, 100, 100, 180, 180, 180, 280 };
		foreach (int expected in combo)
		{
			DropIn(Put("Gauche", new Vector3(-3, 0, 0)), "Gauche");
			Assert.Equal(expected, PlayerPrefs.GetInt("ScoreCombo"));
		}
		// The Combo4 popup from the streak is showing.
		Assert.True(Find("Combo4(Clone)").GetComponentInChildren<SpriteRenderer>().enabled);
		// A gap over a second, or a drop on the other side, starts the streak again: none of these reach 3.
		foreach (string pens in new[] { "GG", "", "GG", "D", "GG", "DD" })
		{
			if (pens == "") Host.Run(1.2f);
			foreach (char pen in pens) DropIn(Put(pen == 'G' ? "Gauche" : "Droit", new Vector3(pen == 'G' ? -3 : 3, 0, 0)), pen == 'G' ? "Gauche" : "Droit");
		}
		// None of the later drops adds to the 280.
		Assert.Equal(280, PlayerPrefs.GetInt("ScoreCombo"));
		AssertNoScriptError();
	}

	[Fact]
	public void MedalsFollowTheThresholdsOfTheModeAndEndScoreShowsThemAtOnce()
	{
		// The score is 150. Fun thresholds 100/160/200 give bronze only (1), Classic 50/120/140
		// gives all three (3), and Warrior, with no thresholds saved, gives none (0).
		FunThresholds(100, 160, 200);
		PlayerPrefs.SetInt("ValueMedailleBronzeClassic1", 50);
		PlayerPrefs.SetInt("ValueMedailleArgentClassic1", 120);
		PlayerPrefs.SetInt("ValueMedailleOrClassic1", 140);
		foreach (string mode in new[] { "Fun", "Classic", "Warrior" })
			foreach (bool skip in new[] { false, true })
			{
				PlayerPrefs.SetString("Mode", mode);
				ScreenLevel();
				EndWith(3);
				Host.Step();
				// A click on EndScore shows "150" at once. Without it, the text starts empty and
				// counts up.
				if (skip) Click(Find("EndScore"));
				Assert.Equal(skip ? "150" : "", MenuScore.instance.ScoreTotal.guiText.text);
				MenuScore menu = CountedScreen();
				Assert.Equal("150", menu.ScoreTotal.guiText.text);
				bool[] shown = { menu.MedailleBronze.activeSelf, menu.MedailleArgent.activeSelf, menu.MedailleOr.activeSelf };
				Assert.Equal(mode == "Fun" ? new[] { true, false, false } : mode == "Classic" ? new[] { true, true, true } : new[] { false, false, false }, shown);
				Assert.Equal(mode == "Fun" ? 1 : mode == "Classic" ? 3 : 0, PlayerPrefs.GetInt("MedailleWorld1Vache" + mode + "0"));
			}
		AssertNoScriptError();
	}

	[Fact]
	public void AScoreOrMedalIsSavedOnlyWhenItReachesTheSavedOne()
	{
		// Each case is the saved score, the number of +50 popups and whether HiScore shows. 100
		// against a saved 150 keeps 150, and 150 equal to the saved score still shows HiScore.
		// With no saved score and no popups, the key is never written.
		foreach (int[] c in new[] { new[] { 150, 2, 0 }, new[] { 150, 3, 1 }, new[] { 100, 3, 1 }, new[] { 0, 0, 0 } })
		{
			PlayerPrefs.DeleteAll();
			FunThresholds(20, 100, 200);
			if (c[0] > 0) PlayerPrefs.SetInt("ScoreWorld1VacheFun0", c[0]);
			// A saved medal of 3 stays at 3 in every case, even when the score earns less.
			PlayerPrefs.SetInt("MedailleWorld1VacheFun0", 3);
			ScreenLevel();
			EndWith(c[1]);
			MenuScore menu = CountedScreen();
			Assert.Equal(Math.Max(c[0], 50 * c[1]), PlayerPrefs.GetInt("ScoreWorld1VacheFun0"));
			Assert.Equal(c[0] > 0 || c[1] > 0, PlayerPrefs.HasKey("ScoreWorld1VacheFun0"));
			Assert.Equal(c[2] == 1, menu.HiScore.activeSelf);
			Assert.Equal(3, PlayerPrefs.GetInt("MedailleWorld1VacheFun0"));
		}
		AssertNoScriptError();
	}

	[Fact]
	public void AMedalInAllEightWorldsEndsTheModeAndTheEndOfFunEndsTheGame()
	{
		foreach (string mode in new[] { "Classic", "Fun" })
		{
			PlayerPrefs.SetString("Mode", mode);
			PlayerPrefs.SetInt("ValueMedailleBronze" + mode + "1", 20);
			// Every world in Order except World1Vache gets a medal. The level itself earns the
			// eighth with 50 against a threshold of 20.
			for (int n = 1; n < 8; n++) PlayerPrefs.SetInt("Medaille" + Order[n] + mode + "0", 1);
			ScreenLevel();
			EndWith(1);
			// Classic runs first, so EndClassic is already saved when the Fun pass runs.
			Host.Run(8f);
			bool end = mode == "Fun";
			Assert.Equal(1, PlayerPrefs.GetInt("End" + mode));
			Assert.Equal(end ? 1 : 0, PlayerPrefs.GetInt("EndGame"));
			// In Fun the end-of-game prefab appears and no score screen remains. In Classic the
			// score screen stays.
			Assert.Equal(end, (bool)Find("PrefabEndGame(Clone)"));
			Assert.Equal(!end, (bool)MenuScore.instance);
		}
		AssertNoScriptError();
	}

	[Fact]
	public void ADraggedAnimalStaysInTheViewAndWaitsOverThePauseZone()
	{
		LoadLevel();
		GameObject animal = Loose("Gauche");
		Camera cam = Camera.main;
		Input.mousePosition = Level.Screen(animal.transform.position);
		Input.SetMouseButton(true);
		Host.Step();
		// The pointer goes far off the top left, then far off the right and bottom, then over
		// ColPause.
		foreach (Vector3 pointer in new[] { new Vector3(-30, 2000, 0), new Vector3(5000, -40, 0), Level.Screen(Find("ColPause").transform.position) })
		{
			Input.mousePosition = pointer;
			Host.Step();
		}
		// The animal ends at the view's bottom-right corner (pixelWidth, 0 at depth 10). It is
		// held there by the second pointer and does not follow onto the pause zone.
		Assert.True(Vector3.Distance(cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, 0, 10)), animal.transform.position) < 0.01f);
		AssertNoScriptError();
	}

	// The music manager and its three tracks, as the menus hold them.
	static void MakeMusic()
	{
		for (int n = 1; n <= 3; n++) Level.Make("Tidy up " + n, Vector3.zero, typeof(AudioSource)).tag = "Musique";
		Level.Make("Music", Vector3.zero, typeof(Music));
	}

	/// <summary>
	/// The game's world order, which is not the order of the world numbers: 1, 3, 2, 4, 7, 5, 6, 8.
	/// </summary>
	static readonly string[] Order = { "World1Vache", "World3Sable", "World2Eau", "World4Glace", "World7Ferme", "World5Foret", "World6Jungle", "World8Ciel" };

	// A score screen's next button (NextLevel, and StartScene behind the loading page), the
	// home button, the loading page and the music that lives on from the menus.
	static void NextScreen()
	{
		MakeCamera();
		// Skipped when a MusicGlobal object is already there from an earlier load.
		if (!Find("MusicGlobal")) MakeMusic();
		GameObject screen = Level.Make("MenuScore", Vector3.zero);
		Level.Make("BoutonFindePartie_2", new Vector3(0, -3, 0), typeof(BoxCollider), typeof(NextLevel), typeof(StartScene)).transform.parent = screen.transform;
		Find("BoutonFindePartie_2").GetComponent<StartScene>().isNextButton = true;
		Level.Make("BoutonFindePartie_3", new Vector3(3, -3, 0), typeof(BoxCollider), typeof(EndGame)).transform.parent = screen.transform;
		PageChargement page = Level.Make("Chargement", Vector3.zero, typeof(SpriteRenderer), typeof(PageChargement)).GetComponent<PageChargement>();
		page.renderer.enabled = false;
		// Sprite 0 is Default, followed by one Fun sprite per world in Order.
		page.ListSprite.Add(new Sprite("Default"));
		foreach (string world in Order) page.ListSprite.Add(new Sprite(world + "Fun"));
		Level.Make("Go", Vector3.zero, typeof(SpriteRenderer)).renderer.enabled = false;
	}

	[Fact]
	public void NextGoesToTheNextWorldInTheGamesOrderBehindItsLoadingPageAndHomeGoesHome()
	{
		// Every world in Order gets the same screen, so each load brings a fresh next button.
		foreach (string world in Order) Host.RegisterScene(world, NextScreen);
		PlayerPrefs.SetString("Mode", "Fun");
		Host.LoadScene(Order[0]);
		Host.Step();
		for (int n = 1; n < Order.Length; n++)
		{
			// After a tap on next, the old level is still loaded 0.5 s later, with the loading
			// page showing the next world's Fun sprite and Go. A press and release then loads that
			// world.
			Tap(Find("BoutonFindePartie_2"));
			Host.Run(0.5f);
			Assert.Equal(Order[n - 1], Application.loadedLevelName);
			Assert.Equal(Order[n] + "Fun", Find("Chargement").GetComponent<SpriteRenderer>().sprite.name);
			Assert.True(Find("Chargement").renderer.enabled && Find("Go").renderer.enabled);
			Input.SetMouseButton(true);
			Host.Step();
			Input.SetMouseButton(false);
			Host.Step();
			Assert.Equal(Order[n], Application.loadedLevelName);
		}
		foreach (string mode in new[] { "Fun", "Warrior" })
		{
			PlayerPrefs.SetString("Mode", mode);
			Host.LoadScene("World8Ciel");
			Music.instance.pause = true;
			Tap(Find("BoutonFindePartie_2"));
			// From the last world, Fun goes to SceneChoixDifficulty and Warrior goes to Accueil
			// and saves FinWarrior as 1. Both unpause the music and clear isInGame.
			Assert.Equal(mode == "Fun" ? "SceneChoixDifficulty" : "Accueil", Application.loadedLevelName);
			Assert.Equal(mode == "Fun" ? 0 : 1, PlayerPrefs.GetInt("FinWarrior"));
			Assert.False(Music.instance.pause || Music.instance.isInGame);
		}
		Host.LoadScene("World1Vache");
		Music.instance.pause = true;
		Tap(Find("BoutonFindePartie_3"));
		Assert.Equal("Accueil", Application.loadedLevelName);
		// FinWarrior is still 1 from the Warrior pass.
		Assert.Equal(1, PlayerPrefs.GetInt("FinWarrior"));
		Assert.False(Music.instance.pause);
		AssertNoScriptError();
	}

	[Fact]
	public void WarriorAnimalsHaveTheirOwnSpeedAndTintAndOneAtATimeFallsSickFailingInItsOwnPen()
	{
		foreach (string[] c in new[] { new[] { "Warrior", "World7Ferme" }, new[] { "Warrior", "World1Vache" }, new[] { "Fun", "World1Vache" } })
		{
			bool warrior = c[0] == "Warrior";
			PlayerPrefs.SetString("Mode", c[0]);
			Load(c[1], () =>
			{
				// Both prefabs get VitesseAnimauxWarrior in every case, Fun included, so only the
				// mode tells the cases apart.
				Find("SpawnManager").GetComponent<SpawnManager>().randSeekentreUnEt = 2;
				foreach (GameObject prefab in new[] { Level.AnimalDroit, Level.AnimalGauche })
				{
					prefab.AddComponent<VitesseAnimauxWarrior>();
				}
			});
			int sick = 0;
			// For 720 frames, no more than one loose animal carries Seek at a time. Frames with a
			// sick animal add up in sick.
			for (int frame = 0; frame < 720; frame++)
			{
				Host.Step();
				int now = Array.FindAll(Tagged("HorsEnclos"), go => go.GetComponent<Seek>()).Length;
				Assert.InRange(now, 0, 1);
				sick += now;
			}
			Assert.Equal(warrior, sick > 0);
			// Fun animals are white at speed 2. Warrior animals move at speed 10, with a tint that
			// differs in World7Ferme.
			Color tint = !warrior ? Color.white : c[1] == "World7Ferme" ? new Color(0.55f, 0.7f, 0.78f, 1) : new Color(0.7f, 0.7f, 0.7f, 1);
			foreach (GameObject go in Tagged("HorsEnclos"))
				Assert.True(go.GetComponent<ControlAnimal>().Speed == (warrior ? 10 : 2) && go.GetComponent<SpriteRenderer>().color == tint);
			if (!warrior) continue;
			// A sick animal fails the level even when it is dropped in its own pen.
			GameObject ill = Loose("", true);
			DropIn(ill, ill.name.StartsWith("AnimalGauche") ? "Gauche" : "Droit");
			Assert.True(End.flagFail && End.flagstop);
		}
		AssertNoScriptError();
	}

	[Fact]
	public void TheEndScreensRestartShowsTheWholeScoreOnceAndWaitsLongerWhileItCounts()
	{
		ScreenLevel(() => Part("Rejouer", 3, 3, typeof(BoxCollider), typeof(Zoom), typeof(RestartLevelEndGame)));
		EndWith(3);
		Host.Run(0.5f);
		// Two taps during counting show "150", the whole score, at once. The screen is still there
		// 2.3 s later and gone 0.2 s after that.
		Tap(Find("Rejouer"));
		Tap(Find("Rejouer"));
		Assert.Equal("150", MenuScore.instance.ScoreTotal.guiText.text);
		Host.Run(2.3f);
		Assert.True(MenuScore.instance);
		Host.Run(0.2f);
		Assert.False(MenuScore.instance);
		EndWith(1);
		CountedScreen();
		// Once counting is done, a tap removes the screen within 0.1 s.
		Tap(Find("Rejouer"));
		Host.Run(0.1f);
		Assert.False(MenuScore.instance);
		AssertNoScriptError();
	}
}
