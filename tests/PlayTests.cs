// Playing a level (jobs 1 to 12): spawning, wandering, neglect, drag and drop, full pens and
// combos, wrong pen, holes, score popups, the level's end, the score screen and its buttons, pause.
using System;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	static AnimeFinMonde End { get { return Find("ManagerAnimation").GetComponent<AnimeFinMonde>(); } }
	static string Score { get { return Find("ScoreCurrent").guiText.text; } }
	static bool Told(GameObject animal, string trigger) { return animal.GetComponent<Animator>().GetBool(trigger); }

	/// <summary>Builds the level with something more in its scene, and runs its first frame.</summary>
	static void Load(string world, Action more)
	{
		Host.RegisterScene(world, () => { Level.Build(); more(); });
		Host.LoadScene(world);
		Host.Step();
	}

	/// <summary>World1Vache with its score screen's total in a mode's colour (the combo fades to blue and
	/// back until the blue is low again), and something more in its scene.</summary>
	static void ScreenLevel(Action more = null)
	{
		Load("World1Vache", () =>
		{
			Level.ScoreScreen.GetComponent<MenuScore>().ScoreTotal.guiText.color = Color.yellow;
			if (more != null) more();
		});
	}

	/// <summary>Steps until a loose animal of that side (and sick, if asked) walks in the middle of the field.</summary>
	static GameObject Loose(string side, bool sick = false)
	{
		for (int frame = 0; frame < 6000; frame++)
		{
			foreach (GameObject go in Tagged("HorsEnclos"))
				if (go.name.StartsWith("Animal" + side) && Mathf.Abs(go.transform.position.x) < 3.5f && Mathf.Abs(go.transform.position.y) < 3.5f
					&& (!sick || go.GetComponent<Seek>()))
					return go;
			Host.Step();
		}
		throw new Exception("no loose animal " + side);
	}

	static void DropIn(GameObject animal, string pen) { Level.Drag(animal.transform.position, Find("DropEnclos" + pen).transform.position); }

	static void FunThresholds(int bronze, int silver, int gold)
	{
		PlayerPrefs.SetString("Mode", "Fun");
		PlayerPrefs.SetInt("ValueMedailleBronzeFun1", bronze);
		PlayerPrefs.SetInt("ValueMedailleArgentFun1", silver);
		PlayerPrefs.SetInt("ValueMedailleOrFun1", gold);
	}

	/// <summary>Runs the score screen until it has counted and saved, and a frame more.</summary>
	static MenuScore CountedScreen()
	{
		for (int frame = 0; frame < 3000 && !(MenuScore.instance && MenuScore.instance.bScoreFini); frame++) Host.Step();
		Assert.True(MenuScore.instance.bScoreFini);
		Host.Step();
		return MenuScore.instance;
	}

	[Fact]
	public void Job1_SpawningFillsThePensThenSendsAnimalsThroughTheGates()
	{
		LoadLevel();
		GameObject[] left = Tagged("EnclosGauche"), right = Tagged("EnclosDroit");
		Assert.InRange(left.Length + right.Length, 4, 5);
		foreach (GameObject go in left) Assert.True(go.name.StartsWith("AnimalGauche") && go.transform.position.x < -4.5f && go.layer == 9);
		foreach (GameObject go in right) Assert.True(go.name.StartsWith("AnimalDroit") && go.transform.position.x > 4.5f && go.layer == 9);
		Host.Run(2.5f);
		GameObject[] loose = Tagged("HorsEnclos");
		Assert.Single(loose);
		Assert.Matches("^Animal(Droit|Gauche)0$", loose[0].name);
		Assert.True(Mathf.Abs(loose[0].transform.position.y) > 4.5f);
		AssertNoScriptError();
	}

	[Fact]
	public void Job2_AnimalsWalkAtTheSavedSpeedAndStayInTheField()
	{
		PlayerPrefs.SetInt("Speed", 1);
		LoadLevel();
		GameObject animal = Loose("Gauche");
		Assert.Equal(3f, animal.GetComponent<ControlAnimal>().Speed);
		Vector3 from = animal.transform.position;
		Host.Step();
		Assert.Equal(0.05f, Vector3.Distance(from, animal.transform.position), 3);
		while (Time.time < 15f)
		{
			Host.Step();
			foreach (GameObject go in Tagged("HorsEnclos"))
			{
				Vector3 p = go.transform.position;
				if (Mathf.Abs(p.y) > 5f) continue;
				Assert.True(Mathf.Abs(p.x) < 8.3f && !(Mathf.Abs(p.x) > 4.5f && Mathf.Abs(p.y) < 2f), go.name + " at " + p);
			}
		}
		AssertNoScriptError();
	}

	[Fact]
	public void Job3_ANeglectedAnimalBlinksThenExplodesAndTheScoreScreenCountsTheScore()
	{
		FunThresholds(20, 100, 200);
		LoadLevel();
		UnityEngine.Object.Instantiate(Level.PlusCinquante);
		while (Tagged("HorsEnclos").Length == 0) Host.Step();
		GameObject animal = Tagged("HorsEnclos")[0];
		Host.Run(14.9f);
		Assert.False(Told(animal, "Clignote"));
		Host.Run(0.2f);
		Assert.True(Told(animal, "Clignote"));
		Host.Run(4.8f);
		Assert.False(End.flagstop);
		Host.Run(0.2f);
		Assert.True(End.flagstop && End.flagExploseHorsEnclos);
		Assert.True(Told(animal, "Explose"));
		Assert.Equal("50", CountedScreen().ScoreTotal.guiText.text);
		Assert.Equal(50, PlayerPrefs.GetInt("ScoreWorld1VacheFun0"));
		AssertNoScriptError();
	}

	/// <summary>A loose animal where the spawner would have sent it, named as it names them.</summary>
	static GameObject Put(string side, Vector3 at)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(side == "Gauche" ? Level.AnimalGauche : Level.AnimalDroit, at, Quaternion.identity);
		go.tag = "HorsEnclos";
		go.name = "Animal" + side + "99";
		return go;
	}

	[Fact]
	public void Job4_APressLiftsAnAnimalThatSettlesInItsPenOrWalksOn()
	{
		LoadLevel();
		GameObject animal = Loose("Gauche");
		ControlAnimal control = animal.GetComponent<ControlAnimal>();
		Input.mousePosition = Level.Screen(animal.transform.position);
		Input.SetMouseButton(true);
		Host.Step();
		Assert.True(control.Picked && !control.IsMoving && animal.layer == 13);
		Assert.Equal(2f, animal.transform.localScale.x);
		Vector3 to = new Vector3(-2, 1, 0);
		Input.mousePosition = Level.Screen(to);
		Host.Step();
		Assert.True(Vector3.Distance(to, animal.transform.position) < 0.01f);
		Input.SetMouseButton(false);
		Host.Step();
		Assert.True(!control.Picked && control.IsMoving && control.CanPick && animal.layer == 10 && animal.tag == "HorsEnclos");
		Assert.Equal(1f, animal.transform.localScale.x);
		DropIn(animal, "Gauche");
		Assert.True(animal.tag == "EnclosGauche" && animal.layer == 9 && !control.CanPick && control.IsMoving);
		Level.Drag(animal.transform.position, Vector3.zero);
		Assert.True(animal.transform.position.x < -4.5f && !control.Picked);
		AssertNoScriptError();
	}

	[Fact]
	public void Job5_TheTenthAnimalClearsItsPenForTenPointsEach()
	{
		LoadLevel();
		while (Score == "0")
		{
			GameObject animal = Loose("");
			DropIn(animal, animal.name.StartsWith("AnimalGauche") ? "Gauche" : "Droit");
		}
		Host.Step();
		Assert.Equal("100", Score);
		Assert.Equal(10, UnityEngine.Object.FindObjectsOfType(typeof(ScoreAnimal)).Length);
		Assert.True(Tagged("EnclosGauche").Length == 0 || Tagged("EnclosDroit").Length == 0);
		AssertNoScriptError();
	}

	[Fact]
	public void Job6_AnAnimalInTheWrongPenFailsTheLevelAndTheScoreScreenCountsTheScore()
	{
		FunThresholds(20, 100, 200);
		LoadLevel();
		UnityEngine.Object.Instantiate(Level.PlusCinquante);
		GameObject[] penned = Tagged("EnclosGauche");
		DropIn(Loose("Droit"), "Gauche");
		Assert.True(End.flagFail && End.flagDetruitEnclosGauche && End.flagstop);
		foreach (GameObject go in penned) Assert.True(Told(go, "Explose"));
		Assert.Equal("50", CountedScreen().ScoreTotal.guiText.text);
		Assert.Equal(50, PlayerPrefs.GetInt("ScoreWorld1VacheFun0"));
		AssertNoScriptError();
	}

	[Fact]
	public void Job7_AnAnimalLetGoOverAHoleShrinksAwayAndCostsTen()
	{
		GameObject hole = null;
		Load("World1Vache", () => { hole = Level.Make("Trou", new Vector3(-2, -3, 0), typeof(SpriteRenderer)); hole.tag = "Trou"; });
		GameObject animal = Loose("Gauche");
		Level.Drag(animal.transform.position, hole.transform.position);
		Host.Run(1f);
		Assert.True(animal && animal.transform.localScale.x < 1.5f && !animal.GetComponent<ControlAnimal>().CanPick);
		Host.Run(1.5f);
		Assert.False(animal);
		Assert.True(Find("-10(Clone)"));
		Assert.Equal("-10", Score);
		Assert.Equal(Color.red, Find("ScoreCurrent").guiText.color);
		AssertNoScriptError();
	}

	[Fact]
	public void Job8_ScorePopupsChangeTheScoreAndItsColour()
	{
		LoadLevel();
		GUIText text = Find("ScoreCurrent").guiText;
		GameObject plus = (GameObject)UnityEngine.Object.Instantiate(Level.PlusCinquante);
		Host.Step();
		Assert.Equal("50", text.text);
		Host.Run(0.4f);
		Assert.True(text.color.g == 1f && text.color.r < 0.2f);
		Host.Run(0.6f);
		Assert.Equal(Color.white, text.color);
		Host.Run(2.1f);
		Assert.False(plus);
		GameObject minus = (GameObject)UnityEngine.Object.Instantiate(Level.MoinsDix);
		for (int n = 0; n < 5; n++) UnityEngine.Object.Instantiate(Level.MoinsDix);
		Host.Step();
		Assert.Equal("-10", text.text);
		Assert.False(minus.GetComponent<SpriteRenderer>().enabled);
		Host.Run(1f);
		Assert.True(minus.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(Color.red, text.color);
		AssertNoScriptError();
	}

	[Fact]
	public void Job9_AFailStopsTheLevelHoldsTheClocksAndBringsTheScoreScreenOnce()
	{
		LoadLevel();
		GameObject wrong = Loose("Droit");
		Host.Run(1f);
		GameObject[] loose = Tagged("HorsEnclos");
		DropIn(wrong, "Gauche");
		Assert.True(End.flagstop);
		Vector3[] at = Array.ConvertAll(loose, go => go.transform.position);
		foreach (string tag in new[] { "HorsEnclos", "EnclosGauche", "EnclosDroit" })
			foreach (GameObject go in Tagged(tag)) Assert.False(go.GetComponent<ControlAnimal>().IsMoving || go.GetComponent<ControlAnimal>().CanPick);
		Host.Run(1.9f);
		Assert.False(MenuScore.instance);
		Host.Run(0.2f);
		Assert.True(MenuScore.instance);
		Host.Run(25f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(MenuScore)));
		Assert.Equal(loose.Length, Tagged("HorsEnclos").Length);
		for (int n = 0; n < loose.Length; n++)
		{
			Assert.Equal(at[n], loose[n].transform.position);
			Assert.False(Told(loose[n], "Clignote") || loose[n].GetComponent<ControlAnimal>().flagFinNiveau);
		}
		AssertNoScriptError();
	}

	/// <summary>Three correct drops less than a second apart after a pause: a combo of 40.</summary>
	static void Combo()
	{
		Host.Run(1.1f);
		for (int n = 0; n < 4; n++) DropIn(Put("Gauche", new Vector3(-3, 0, 0)), "Gauche");
	}

	/// <summary>The level's score from popups, then the score screen as the level's end brings it.</summary>
	static void EndWith(int fifties)
	{
		for (int n = 0; n < fifties; n++) UnityEngine.Object.Instantiate(Level.PlusCinquante);
		Host.Step();
		UnityEngine.Object.Instantiate(Level.ScoreScreen);
	}

	[Fact]
	public void Job10_TheScoreScreenCountsShowsMedalsSavesAndAsksForAnAd()
	{
		FunThresholds(20, 100, 200);
		ScreenLevel(() => Level.Make("UnityAdsPub", Vector3.zero, typeof(ControlePubUnityAds)).GetComponent<ControlePubUnityAds>().TempsAffichageImage = 0);
		Combo();
		Assert.Equal(40, PlayerPrefs.GetInt("ScoreCombo"));
		EndWith(3);
		MenuScore menu = CountedScreen();
		Assert.Equal("190", menu.ScoreTotal.guiText.text);
		Assert.True(menu.MedailleBronze.activeSelf && menu.MedailleArgent.activeSelf && !menu.MedailleOr.activeSelf && menu.HiScore.activeSelf);
		Assert.Equal(190, PlayerPrefs.GetInt("ScoreWorld1VacheFun0"));
		Assert.Equal(2, PlayerPrefs.GetInt("MedailleWorld1VacheFun0"));
		Assert.Equal(0, PlayerPrefs.GetInt("ScoreCombo"));
		Assert.Equal(new[] { "pictureZone" }, UnityEngine.Advertisements.Advertisement.shownZones);
		Assert.All(menu.BoutonsMenuScore, b => Assert.True(b.collider.enabled));
		Assert.False(Find("EndScore").collider.enabled);
		AssertNoScriptError();
	}

	/// <summary>A part of the score screen prefab, in front of the field.</summary>
	static GameObject Part(string name, float x, float y, params Type[] types)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = Level.ScoreScreen.transform;
		go.transform.position = new Vector3(x, y, -5);
		foreach (Type type in types) go.AddComponent(type);
		return go;
	}

	/// <summary>The score screen's three buttons tagged and set apart, its shop page with the open and
	/// return buttons, and the remove-ads box.</summary>
	static void ScreenButtons()
	{
		MenuScore menu = Level.ScoreScreen.GetComponent<MenuScore>();
		for (int n = 0; n < 3; n++)
		{
			menu.BoutonsMenuScore[n].tag = "BoutonAcceuil";
			menu.BoutonsMenuScore[n].transform.position = new Vector3(3 * n - 3, -3, -5);
		}
		SpriteRenderer[] medal = { menu.MedailleBronze.AddComponent<SpriteRenderer>() };
		Part("PageShop", 0, 0);
		PageShopScore open = Part("BoutonShop", -3, 3, typeof(BoxCollider), typeof(PageShopScore)).GetComponent<PageShopScore>();
		PageShopScoreRetour back = Part("BoutonRetourShop", 3, 3, typeof(BoxCollider), typeof(PageShopScoreRetour)).GetComponent<PageShopScoreRetour>();
		open.scoreAdd = back.scoreAdd = menu.ScoreTotal;
		open.goMedaille = back.goMedaille = medal;
		open.boxNextButton = back.boxNextButton = menu.BoutonsMenuScore[1].GetComponent<BoxCollider>();
		Part("BoxRemoveAds", 0, 3, typeof(BoxCollider), typeof(BoxRemoveAds));
	}

	[Fact]
	public void Job11_ScoreScreenButtonsTurnOnWhenAllowedOpenAndCloseTheShopHideTheAdsAndRestart()
	{
		FunThresholds(20, 100, 200);
		ScreenLevel(ScreenButtons);
		EndWith(1);
		Host.Step();
		MenuScore menu = MenuScore.instance;
		Func<bool[]> on = () => Array.ConvertAll(menu.BoutonsMenuScore, b => b.collider.enabled);
		Assert.Equal(new[] { false, false, false }, on());
		Host.Run(2.1f);
		Assert.Equal(new[] { true, false, false }, on());
		CountedScreen();
		Assert.Equal(new[] { true, true, true }, on());
		Tap(Find("BoutonShop"));
		Assert.True(Find("PageShop") && Find("BoutonRetourShop"));
		Assert.False(menu.ScoreTotal.guiText.enabled || menu.MedailleBronze.renderer.enabled);
		Assert.Equal(new[] { false, false, false }, on());
		Tap(Find("BoutonRetourShop"));
		Assert.False(Find("PageShop") || Find("BoutonRetourShop"));
		Assert.True(menu.ScoreTotal.guiText.enabled && menu.MedailleBronze.renderer.enabled);
		Assert.Equal(new[] { true, true, true }, on());
		Tap(Find("BoxRemoveAds"));
		Assert.False(Find("BoxRemoveAds"));
		Tap(Find("BoutonFindePartie_1"));
		Assert.Equal("World1Vache", Application.loadedLevelName);
		Assert.False(MenuScore.instance);
		Assert.Equal("0", Score);
		AssertNoScriptError();
	}

	[Fact]
	public void Job12_ThePauseButtonStopsTheClocksCoroutinesAndPickingUntilPressedAgain()
	{
		LoadLevel();
		GameObject animal = Loose("Gauche");
		GameObject minus = (GameObject)UnityEngine.Object.Instantiate(Level.MoinsDix);
		Host.Step();
		Tap(Find("BoutonPause"));
		AnimationPause pause = Find("BoutonPause").GetComponent<AnimationPause>();
		Assert.True(pause.paused && Time.timeScale == 0f);
		Vector3 at = animal.transform.position;
		float time = Time.time;
		int loose = Tagged("HorsEnclos").Length;
		Host.Run(3f);
		DropIn(animal, "Gauche");
		Assert.True(at == animal.transform.position && time == Time.time && loose == Tagged("HorsEnclos").Length);
		Assert.False(animal.GetComponent<ControlAnimal>().Picked || minus.renderer.enabled);
		Tap(Find("BoutonPause"));
		Assert.True(!pause.paused && Time.timeScale == 1f);
		Host.Run(0.6f);
		Assert.True(animal.transform.position != at && minus.renderer.enabled);
		AssertNoScriptError();
	}

	[Fact]
	public void Job12_TheMusicButtonPausesAndResumesTheGameTrack()
	{
		Host.RegisterScene("Accueil", () =>
		{
			for (int n = 1; n <= 3; n++) Level.Make("Tidy up " + n, Vector3.zero, typeof(AudioSource)).tag = "Musique";
			Level.Make("Music", Vector3.zero, typeof(Music));
		});
		Host.LoadScene("Accueil");
		Host.Step();
		Load("World1Vache", () => Level.Make("BoutonMusique", new Vector3(-7.5f, 4.3f, -5), typeof(BoxCollider), typeof(PauseMusic)));
		AudioSource track = Find("Tidy up 3 Global").audio;
		Assert.True(Music.instance.isInGame && track.isPlaying);
		Tap(Find("BoutonMusique"));
		Assert.True(Music.instance.pause && !track.isPlaying);
		Tap(Find("BoutonMusique"));
		Assert.True(!Music.instance.pause && track.isPlaying);
		AssertNoScriptError();
	}
}
