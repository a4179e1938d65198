// Menus, sound, tutorial, ads, links and effects (jobs 31 to 41): small scenes holding the objects
// each script looks up, driven by taps, NGUI clicks, keys, scene loads and frames.
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : GameTest
{
	static void Scene(string name, Action build = null) { Host.RegisterScene(name, build ?? (() => MakeCamera())); }
	static void Open(string name, Action build = null) { Scene(name, build); Host.LoadScene(name); Host.Step(); }
	static string Loaded { get { return Application.loadedLevelName; } }

	static GameObject Button(string name, float x, params Type[] scripts)
	{
		GameObject go = Level.Make(name, new Vector3(x, 0, 0), typeof(BoxCollider), typeof(SpriteRenderer));
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params Type[] scripts)
	{
		GameObject go = Level.Make(name, parent.transform.position, scripts);
		go.transform.parent = parent.transform;
		return go;
	}

	static void Prefs(params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2)
			if (pairs[i + 1] is string) PlayerPrefs.SetString((string)pairs[i], (string)pairs[i + 1]);
			else PlayerPrefs.SetInt((string)pairs[i], (int)pairs[i + 1]);
	}

	static SpriteRenderer Sprite(string name) { return Find(name).GetComponent<SpriteRenderer>(); }

	// ---- 31. Navigation ----

	[Fact]
	public void ModeButtonSavesTheModeAndTheLevelButtonWaitsOnItsLoadingPage()
	{
		PlayerPrefs.SetInt("Speed", 3);
		Scene("World3Sable");
		Scene("SceneChoixLevel", () =>
		{
			MakeCamera();
			Level.Make("Chargement", Vector3.zero, typeof(SpriteRenderer)).AddComponent<PageChargement>().ListSprite.AddRange(new[] { new Sprite("Default"), new Sprite("World3SableFun") });
			Sprite("Chargement").enabled = false;
			Level.Make("Go", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().enabled = false;
			Button("World3Sable", 3, typeof(StartSceneNGUI)).GetComponent<StartSceneNGUI>().NomScene = "World3Sable";
		});
		Open("SceneChoixMode", () =>
		{
			MakeCamera();
			StartScene fun = Button("Fun", 2, typeof(StartScene)).GetComponent<StartScene>();
			fun.ChoixMode = fun.ResetSpeed = true;
			fun.NomScene = "SceneChoixLevel";
		});
		Tap(Find("Fun"));
		Assert.Equal("SceneChoixLevel", Loaded);
		Assert.Equal("Fun", PlayerPrefs.GetString("Mode"));
		Assert.Equal(1, PlayerPrefs.GetInt("Speed"));

		Click(Find("World3Sable"));
		Host.Run(1);
		Assert.True(Sprite("Chargement").enabled && Sprite("Go").enabled);
		Assert.Equal("World3SableFun", Sprite("Chargement").sprite.name);
		Assert.Equal("SceneChoixLevel", Loaded);
		Tap(Vector3.zero);
		Assert.Equal("World3Sable", Loaded);
		AssertNoScriptError();
	}

	[Fact]
	public void CameraKeepsFiveToThreeAndEscapeGoesBackThenQuits()
	{
		Scene("SceneChoixDifficulty", () =>
		{
			MakeCamera().gameObject.AddComponent<AspectRatio>();
			Button("BoutonSortie", 6);
		});
		Screen.width = 800; Screen.height = 600;
		Time.timeScale = 0;
		Open("SceneChoixLevel", () =>
		{
			MakeCamera().gameObject.AddComponent<AspectRatio>();
			Button("BoutonRetour", -6, typeof(StartScene)).GetComponent<StartScene>().NomScene = "SceneChoixDifficulty";
		});
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(5f / 3f, (float)Camera.main.pixelWidth / Camera.main.pixelHeight, 2);
		Assert.Equal(0.1f, Camera.main.rect.y, 3);

		Screen.width = 1200;
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Input.SetKey(KeyCode.Escape, false);
		Host.Step();
		Assert.Equal("SceneChoixDifficulty", Loaded);
		Assert.Equal(5f / 3f, (float)Camera.main.pixelWidth / Camera.main.pixelHeight, 2);
		Assert.False(Application.quitRequested);
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void StoryOpensInFunAndTheTutorialButtonHidesOnceDone()
	{
		Scene("SceneHistoire");
		Scene("SceneChoixLevel");
		Scene("Didacticiel");
		PlayerPrefs.SetString("Mode", "Fun");
		Open("Accueil", () =>
		{
			MakeCamera();
			StartScene play = Button("Jouer", -3, typeof(StartScene)).GetComponent<StartScene>();
			play.NomScene = "SceneChoixLevel";
			play.bHistoire = true;
			Button("Tuto", 3, typeof(StartDidacticiel));
		});
		Tap(Find("Jouer"));
		Assert.Equal("SceneHistoire", Loaded);
		Host.LoadScene("Accueil");
		Tap(Find("Tuto"));
		Assert.Equal("Didacticiel", Loaded);

		PlayerPrefs.SetInt("Tuto", 1);
		Host.LoadScene("Accueil");
		Host.Step();
		Assert.Null(Find("Tuto"));
	}

	[Fact]
	public void ChosenModeKeepsOnlyItsOwnObjectsAndLevelPagesOpen()
	{
		Scene("World1Vache", () =>
		{
			Level.Make("ClassicOnly", Vector3.zero, typeof(WhichMode)).GetComponent<WhichMode>().isClassicMode = true;
			Level.Make("FunOnly", Vector3.zero, typeof(WhichMode)).GetComponent<WhichMode>().isFunMode = true;
		});
		Open("SceneChoixDifficulty", () =>
		{
			MakeCamera();
			Button("Classic", 0, typeof(ChoixMode)).GetComponent<ChoixMode>().Mode = "Classic";
			Button("Page", 3, typeof(LoadPrefabLevel)).GetComponent<LoadPrefabLevel>().PrefabLevel = Level.Prefab("LevelPage");
		});
		Tap(Find("Classic"));
		Assert.Equal("Classic", PlayerPrefs.GetString("Mode"));
		Click(Find("Page"));
		Assert.NotNull(Find("LevelPage(Clone)"));

		Host.LoadScene("World1Vache");
		Host.Step();
		Assert.NotNull(Find("ClassicOnly"));
		Assert.Null(Find("FunOnly"));
	}

	// ---- 32. Speed choice; 33. Progress display ----

	/// <summary>A level button as the level choice holds it: the lock and medal two levels below it.</summary>
	static void LevelButton(string world, string lockedBy, float x)
	{
		GameObject button = Button(world, x, typeof(StartSceneNGUI));
		button.GetComponent<StartSceneNGUI>().NomScene = world;
		GameObject sprites = Child(button, "Sprites");
		Child(sprites, "Locked" + world, typeof(SpriteRenderer), typeof(Locked)).GetComponent<Locked>().Monde = "Score" + lockedBy;
		Medaille medal = Child(sprites, "Medaille" + world, typeof(SpriteRenderer), typeof(Medaille)).GetComponent<Medaille>();
		medal.MedailleBronze = new Sprite("Bronze"); medal.MedailleArgent = new Sprite("Argent"); medal.MedailleOr = new Sprite("Or");
		Level.Make("Score" + world, Vector3.zero, typeof(TextMesh), typeof(WorldScoreGlobal)).GetComponent<WorldScoreGlobal>().Monde = "Score" + world;
	}

	static void SpeedChoice()
	{
		MakeCamera();
		Level.Make("Fade", Vector3.zero, typeof(SpriteRenderer), typeof(ChangementSpeed)).GetComponent<SpriteRenderer>().enabled = false;
		Level.Make("Mode", Vector3.zero, typeof(SpriteRenderer), typeof(SpriteMode)).GetComponent<SpriteMode>().TabSprite = new[] { new Sprite("x1"), new Sprite("x2"), new Sprite("x3") };
		ParticleSystem particles = Level.Make("Particles", Vector3.zero, typeof(ParticleSystem)).particleSystem;
		LevelButton("World3Sable", "World1Vache", -4);
		ChoixSpeed[] speeds = new ChoixSpeed[3];
		for (int i = 0; i < 3; i++) speeds[i] = Button((i + 1).ToString(), 2 * i, typeof(Animator), typeof(ChoixSpeed)).GetComponent<ChoixSpeed>();
		foreach (ChoixSpeed s in speeds)
		{
			s.AnimBouton1 = speeds[0].GetComponent<Animator>(); s.AnimBouton2 = speeds[1].GetComponent<Animator>(); s.AnimBouton3 = speeds[2].GetComponent<Animator>();
			s.SLocked = new Sprite("Locked"); s.SUnlocked = new Sprite("Unlocked");
			s.Particles = particles;
			s.ChangeLocked = new[] { Find("LockedWorld3Sable").GetComponent<Locked>() };
			s.ChangeMedaille = new[] { Find("MedailleWorld3Sable").GetComponent<Medaille>() };
			s.ChangeScore = new[] { Find("ScoreWorld3Sable").GetComponent<WorldScoreGlobal>() };
		}
	}

	static void Thresholds() { for (int s = 1; s <= 3; s++) PlayerPrefs.SetInt("ValueMedailleBronzeClassic" + s, 500); }

	[Fact]
	public void ChoosingASpeedSavesItFadesAndRefreshesTheLevelChoice()
	{
		Thresholds();
		Prefs("Mode", "Classic", "Speed", 1, "ScoreWorld1VacheClassic1", 600, "MedailleWorld3SableClassic1", 3, "ScoreWorld3SableClassic1", 900);
		Open("SceneChoixLevel", SpeedChoice);
		Assert.False(Sprite("LockedWorld3Sable").enabled);
		Assert.Equal("Or", Sprite("MedailleWorld3Sable").sprite.name);
		Assert.Equal("900", Find("ScoreWorld3Sable").GetComponent<TextMesh>().text);
		Assert.Equal("x1", Sprite("Mode").sprite.name);

		Click(Find("2"));
		Assert.Equal(2, PlayerPrefs.GetInt("Speed"));
		Assert.True(Find("2").GetComponent<Animator>().enabled && !Find("1").GetComponent<Animator>().enabled);
		Assert.Equal(Find("2").transform.position, Find("Particles").transform.position);
		Assert.True(Sprite("LockedWorld3Sable").enabled);
		Assert.False(Find("World3Sable").collider.enabled);
		Assert.Null(Sprite("MedailleWorld3Sable").sprite);
		Assert.Equal("0", Find("ScoreWorld3Sable").GetComponent<TextMesh>().text);
		Assert.Equal("x2", Sprite("Mode").sprite.name);
		Assert.True(Sprite("Fade").enabled);
		Host.Run(1);
		Assert.InRange(Sprite("Fade").color.a, 0.05f, 0.95f);
		Host.Run(8);
		Assert.False(Sprite("Fade").enabled);
		AssertNoScriptError();
	}

	[Fact]
	public void SpeedsTwoAndThreeUnlockAboveTheBronzeScoreOfTheSpeedBelow()
	{
		Thresholds();
		Prefs("Mode", "Classic", "Speed", 1);
		Scene("SceneChoixLevel", SpeedChoice);
		foreach (int[] c in new[] { new[] { 0, 0, 0, 0 }, new[] { 500, 900, 0, 1 }, new[] { 501, 0, 1, 0 }, new[] { 900, 501, 1, 1 } })
		{
			Prefs("ScoreWorld1VacheClassic1", c[0], "ScoreWorld1VacheClassic2", c[1]);
			Host.LoadScene("SceneChoixLevel");
			Host.Step();
			for (int s = 2; s <= 3; s++)
			{
				Assert.Equal(c[s] == 1, Find(s.ToString()).collider.enabled);
				Assert.Equal(c[s] == 1 ? "Unlocked" : "Locked", Sprite(s.ToString()).sprite.name);
			}
		}
		Click(Find("1"));
		Assert.False(Sprite("Fade").enabled);
	}

	[Fact]
	public void LevelChoiceShowsLocksMedalsAndScoresFromTheSaves()
	{
		Thresholds();
		Prefs("Mode", "Classic", "Speed", 1, "ScoreWorld1VacheClassic1", 500, "ScoreWorld3SableClassic1", 501, "MedailleWorld2EauClassic1", 1);
		Open("SceneChoixLevel", () =>
		{
			MakeCamera();
			LevelButton("World3Sable", "World1Vache", -3);
			LevelButton("World2Eau", "World3Sable", 3);
		});
		Assert.True(Sprite("LockedWorld3Sable").enabled);
		Assert.False(Find("World3Sable").collider.enabled);
		Assert.False(Sprite("LockedWorld2Eau").enabled);
		Assert.True(Find("World2Eau").collider.enabled);
		Assert.Null(Sprite("MedailleWorld3Sable").sprite);
		Assert.Equal("Bronze", Sprite("MedailleWorld2Eau").sprite.name);
		Assert.Equal("501", Find("ScoreWorld3Sable").GetComponent<TextMesh>().text);
		Assert.Equal("0", Find("ScoreWorld2Eau").GetComponent<TextMesh>().text);
		AssertNoScriptError();
	}

	[Fact]
	public void ModeMedalNeedsEveryLevelAndMarksTheModeEnded()
	{
		PlayerPrefs.SetInt("Speed", 1);
		Scene("SceneChoixDifficulty", () =>
		{
			Medaille medal = Level.Make("MedailleFun", Vector3.zero, typeof(SpriteRenderer), typeof(Medaille)).GetComponent<Medaille>();
			medal.MedailleBronze = new Sprite("Bronze"); medal.MedailleArgent = new Sprite("Argent"); medal.MedailleOr = new Sprite("Or");
			medal.ChoixDiff = true;
			medal.mode = "Fun";
			medal.lvls = new[] { "World1Vache", "World3Sable" };
		});
		foreach (var c in new[] { new { a = 1, b = 0, medal = (string)null }, new { a = 3, b = 1, medal = "Bronze" }, new { a = 2, b = 3, medal = "Argent" }, new { a = 3, b = 3, medal = "Or" } })
		{
			Prefs("MedailleWorld1VacheFun1", c.a, "MedailleWorld3SableFun1", c.b, "MedailleWorld3SableClassic1", 3);
			PlayerPrefs.SetInt("EndFun", 0);
			Host.LoadScene("SceneChoixDifficulty");
			Host.Step();
			SpriteRenderer sprite = Sprite("MedailleFun");
			Assert.Equal(c.medal, sprite.sprite == null ? null : sprite.sprite.name);
			Assert.Equal(c.medal == null ? 0 : 1, PlayerPrefs.GetInt("EndFun"));
		}
	}

	[Fact]
	public void ClassicUnlocksFromAFunMedalAndTheScoreScreenShowsTheNextModesBanner()
	{
		Scene("SceneChoixDifficulty", () =>
		{
			MakeCamera();
			Button("Classic", 0).collider.enabled = false;
			Level.Make("Cadenas", Vector3.zero, typeof(LockedDifficulty)).GetComponent<LockedDifficulty>().BoxClassic = (BoxCollider)Find("Classic").collider;
		});
		Scene("World1Vache", () =>
		{
			MakeCamera();
			Level.Make("ScoreTotal", Vector3.zero, typeof(GUIText));
			Button("FUN", -3, typeof(UnlockedFunOrWarrior));
			Button("WARRIOR", 3, typeof(UnlockedFunOrWarrior));
		});
		foreach (int medal in new[] { 0, 1 })
		{
			PlayerPrefs.SetInt("MedailleWorld1VacheFun1", medal);
			Host.LoadScene("SceneChoixDifficulty");
			Host.Step(); Host.Step();
			Assert.Equal(medal == 1, Find("Classic").collider.enabled);
			Assert.Equal(medal == 1, Find("Cadenas") == null);
		}
		foreach (string mode in new[] { "Classic", "Fun" })
		{
			PlayerPrefs.SetString("Mode", mode);
			Host.LoadScene("World1Vache");
			Host.Step();
			GameObject shown = Find(mode == "Classic" ? "FUN" : "WARRIOR"), hidden = Find(mode == "Classic" ? "WARRIOR" : "FUN");
			Assert.True(shown.renderer.enabled && shown.collider.enabled);
			Assert.False(hidden.renderer.enabled || hidden.collider.enabled);
			Assert.False(Find("ScoreTotal").guiText.enabled);
			Tap(shown);
			Assert.False(shown.renderer.enabled);
			Assert.True(Find("ScoreTotal").guiText.enabled);
		}
	}

	[Fact]
	public void ScoreScreenSpriteStaysGreyBelowTheModesThreshold()
	{
		Prefs("Speed", 1, "ValueMedailleBronzeClassic1", 500, "ValueMedailleArgentFun1", 1000, "ScoreWorld1VacheClassic1", 600, "ScoreWorld1VacheFun1", 600);
		Scene("World1Vache", () => Level.Make("Suivant", Vector3.zero, typeof(SpriteRenderer), typeof(FonduScore)).GetComponent<FonduScore>().isGrise = true);
		foreach (string mode in new[] { "Classic", "Fun" })
		{
			PlayerPrefs.SetString("Mode", mode);
			Host.LoadScene("World1Vache");
			Host.Step();
			Assert.Equal(0f, Sprite("Suivant").color.a);
			Host.Run(4);
			Color c = Sprite("Suivant").color;
			Assert.True(c.a >= 1f);
			Assert.Equal(mode == "Classic" ? 1f : 0.5f, c.r);
		}
	}

	// ---- 34. First setup ----

	[Fact]
	public void FirstSetupWipesTheSavesAndStoresTheMedalThresholds()
	{
		Prefs("ScoreWorld1VacheClassic1", 900, "Tuto", 1);
		Open("Accueil", () =>
		{
			ResetScore reset = Level.Make("Reset", Vector3.zero).AddComponent<ResetScore>();
			reset.Reset = true;
			reset.MedailleBronzeClassic = 400;
			reset.MedailleArgentFun = 1200;
		});
		Assert.False(PlayerPrefs.HasKey("ScoreWorld1VacheClassic1") || PlayerPrefs.HasKey("Tuto"));
		Assert.Equal(400, PlayerPrefs.GetInt("ValueMedailleBronzeClassic3"));
		Assert.Equal(1200, PlayerPrefs.GetInt("ValueMedailleArgentFun1"));
		Assert.Equal(2000, PlayerPrefs.GetInt("ValueMedailleOrClassic2"));
	}

	[Fact]
	public void QualityFollowsThePlatformOnAMachineWithMuchMemory()
	{
		Assert.True(SystemInfo.systemMemorySize >= 1600);
		Scene("Accueil", () => Level.Make("Reset", Vector3.zero).AddComponent<ResetScore>());
		foreach (var c in new[] { new { p = RuntimePlatform.Android, q = 4 }, new { p = RuntimePlatform.IPhonePlayer, q = 4 }, new { p = RuntimePlatform.WindowsPlayer, q = 3 } })
		{
			QualitySettings.SetQualityLevel(0);
			Application.platform = c.p;
			PlayerPrefs.SetInt("Tuto", 1);
			Host.LoadScene("Accueil");
			Host.Step();
			Assert.Equal(c.q, QualitySettings.GetQualityLevel());
			Assert.Equal(1, PlayerPrefs.GetInt("Tuto"));
		}
	}
}
