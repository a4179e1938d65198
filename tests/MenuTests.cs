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
	// ---- 35. Music; 36. Sound button; 37. Sound effects and ambience ----

	/// <summary>The music set each scene holds: three tracks under the manager.</summary>
	static void Musics()
	{
		GameObject musics = Level.Make("Musics", Vector3.zero);
		for (int i = 1; i <= 3; i++)
		{
			GameObject track = Child(musics, "Tidy up " + i, typeof(AudioSource));
			track.tag = "Musique";
			track.audio.clip = new AudioClip("Track" + i, i == 1 ? 3f : 60f);
		}
		musics.AddComponent<Music>();
	}

	static AudioSource Track(int i) { return Find("Tidy up " + i + " Global").audio; }

	static GameObject Ambience(params string[] clips)
	{
		GameObject go = Level.Make("Ambiance", Vector3.zero, typeof(AudioSource));
		go.tag = "Ambiance";
		go.audio.loop = true;
		go.audio.playOnAwake = false;
		go.audio.clip = new AudioClip(clips[0], 60);
		go.AddComponent<Ambiance>().ListClip = Array.ConvertAll(clips, c => new AudioClip(c, 60));
		return go;
	}

	[Fact]
	public void OneMusicManagerPlaysMenuTracksThenTheGameTrackAndRestartsOnReturn()
	{
		Scene("World1Vache", () =>
		{
			MakeCamera();
			Musics();
			Level.Make("ManagerAnimation", Vector3.zero).AddComponent<AnimeFinMonde>().enabled = false;
			Button("BoutonFindePartie_0", 0, typeof(StartScene)).GetComponent<StartScene>().NomScene = "Accueil";
		});
		Open("Accueil", () => { MakeCamera(); Musics(); });
		Assert.Equal(2, PlayerPrefs.GetInt("BoutonSons"));
		Assert.NotNull(Find("MusicGlobal"));
		Assert.True(Track(1).isPlaying);
		Assert.False(Track(2).isPlaying || Track(3).isPlaying);
		Host.Run(3.5f);
		Assert.False(Track(1).isPlaying);
		Assert.True(Track(2).isPlaying);

		Host.LoadScene("World1Vache");
		Host.Step();
		Assert.True(Track(3).isPlaying);
		Assert.Equal(1f, Track(3).pitch);
		Assert.False(Track(1).isPlaying || Track(2).isPlaying);
		Assert.Null(Find("Musics"));
		Assert.Null(Find("Tidy up 1"));

		Tap(Find("BoutonFindePartie_0"));
		Host.Step();
		Assert.Equal("Accueil", Loaded);
		Assert.True(Track(1).isPlaying);
		Assert.False(Track(3).isPlaying);
		Assert.Single(GameObject.FindGameObjectsWithTag("Musique"), t => t.name == "Tidy up 1 Global");
		AssertNoScriptError();
	}

	[Fact]
	public void SavedSoundStateIsAppliedAtEachWake()
	{
		Prefs("Save", 1, "BoutonSons", 1);
		Scene("Accueil", () => { Musics(); Ambience("Accueil"); });
		Host.LoadScene("Accueil");
		Host.Step();
		Assert.True(Find("Ambiance").audio.isPlaying);
		Assert.False(Track(1).enabled || Track(2).enabled || Track(3).enabled);
		Assert.Equal(1f, AudioListener.volume);

		PlayerPrefs.SetInt("BoutonSons", 0);
		Host.LoadScene("Accueil");
		Host.Step();
		Assert.False(Find("Ambiance").audio.enabled || Track(1).enabled || Track(2).enabled);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void InWarriorTheGameTrackPlaysFasterAndTheMusicButtonPausesIt()
	{
		Scene("World1Vache", () =>
		{
			MakeCamera();
			Musics();
			Level.Make("ManagerAnimation", Vector3.zero).AddComponent<AnimeFinMonde>().enabled = false;
			Button("BoutonSon", -3, typeof(BoutonSon));
			Button("BoutonsPause_3", 3, typeof(PauseMusic));
		});
		Open("Accueil", Musics);
		PlayerPrefs.SetString("Mode", "Warrior");
		Host.LoadScene("World1Vache");
		Host.Step();
		for (int i = 0; i < 3; i++) Click(Find("BoutonSon"));
		Host.Step();
		Assert.True(Track(3).isPlaying);
		Assert.Equal(1.2f, Track(3).pitch);
		Tap(Find("BoutonsPause_3"));
		Assert.False(Track(1).enabled || Track(2).enabled || Track(3).enabled);
		Tap(Find("BoutonsPause_3"));
		Assert.True(Track(3).isPlaying);
		AssertNoScriptError();
	}

	[Fact]
	public void SoundButtonStepsFromMusicToAmbienceToSilenceAndBack()
	{
		Open("Accueil", () =>
		{
			MakeCamera();
			Musics();
			Ambience("Accueil");
			GameObject button = Level.Make("BoutonSon", Vector3.zero, typeof(BoxCollider), typeof(BoutonSon));
			Child(button, "Sprite", typeof(SpriteRenderer));
			BoutonSon son = button.GetComponent<BoutonSon>();
			son.sprite0 = new Sprite("Muet"); son.sprite1 = new Sprite("Ambiance"); son.sprite2 = new Sprite("Musique");
		});
		Func<string> shown = () => Sprite("Sprite").sprite.name;
		AudioSource ambience = Find("Ambiance").audio;
		Assert.Equal("Musique", shown());

		Tap(Find("BoutonSon"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoutonSons"));
		Assert.Equal("Ambiance", shown());
		Assert.False(Track(1).enabled || Track(2).enabled);
		Assert.True(ambience.enabled);
		Assert.Equal(1f, AudioListener.volume);

		Click(Find("BoutonSon"));
		Assert.Equal(0, PlayerPrefs.GetInt("BoutonSons"));
		Assert.Equal("Muet", shown());
		Assert.False(ambience.enabled);
		Assert.Equal(0f, AudioListener.volume);

		Tap(Find("BoutonSon"));
		Assert.Equal(2, PlayerPrefs.GetInt("BoutonSons"));
		Assert.Equal("Musique", shown());
		Assert.False(ambience.enabled);
		Assert.True(Track(1).isPlaying);
		Assert.False(Track(3).enabled);
		Assert.Equal(1f, AudioListener.volume);
		AssertNoScriptError();
	}

	[Fact]
	public void SoundButtonShowsAndAppliesEachSavedStateAtStart()
	{
		Scene("Accueil", () =>
		{
			Level.Make("Musique", Vector3.zero, typeof(AudioSource)).tag = "Musique";
			Ambience("Accueil");
			BoutonSon son = Level.Make("BoutonSonAccueil", Vector3.zero, typeof(SpriteRenderer), typeof(BoutonSon)).GetComponent<BoutonSon>();
			son.sprite0 = new Sprite("0"); son.sprite1 = new Sprite("1"); son.sprite2 = new Sprite("2");
		});
		for (int state = 0; state <= 2; state++)
		{
			PlayerPrefs.SetInt("BoutonSons", state);
			Host.LoadScene("Accueil");
			Host.Step();
			Assert.Equal(state.ToString(), Sprite("BoutonSonAccueil").sprite.name);
			Assert.Equal(state == 2, Find("Musique").audio.enabled);
			Assert.Equal(state == 1, Find("Ambiance").audio.enabled);
			Assert.Equal(state == 0 ? 0f : 1f, AudioListener.volume);
		}
	}

	static void SoundScenes()
	{
		Scene("SceneChoixLevel", () => Ambience("Accueil"));
		Scene("World1Vache", () =>
		{
			GameObject go = Level.Make("Go", Vector3.zero, typeof(AudioSource), typeof(SoundGo));
			go.audio.playOnAwake = false;
			go.audio.clip = new AudioClip("Go", 2);
			Level.Make("AnimalDroit", Vector3.zero).AddComponent<BruitageAnimal>().ListAudio = new[] { new AudioClip("Meuh", 1), new AudioClip("Bee", 1) };
		});
		Open("Accueil", () =>
		{
			MakeCamera();
			Ambience("Accueil", "SceneChoixLevelFun");
			Button("Credits", 0, typeof(BruitageBouton)).GetComponent<BruitageBouton>().AudioClip = new AudioClip("Clic", 0.5f);
			foreach (string mode in new[] { "Fun", "Warrior" })
			{
				StartScene start = Button(mode, mode == "Fun" ? -3 : 3, typeof(StartScene)).GetComponent<StartScene>();
				start.ChoixMode = true;
				start.NomScene = "SceneChoixLevel";
			}
		});
	}

	[Fact]
	public void ClicksSoundTheAmbienceFollowsTheSceneAndAWorldStartsWithItsGoSound()
	{
		PlayerPrefs.SetInt("BoutonSons", 1);
		SoundScenes();
		GameObject ambience = Find("Ambiance");
		Tap(Find("Credits"));
		Assert.True(Find("Credits").audio.isPlaying);
		Tap(Find("Fun"));
		Assert.Equal("SceneChoixLevel", Loaded);
		Assert.Equal("SceneChoixLevelFun", ambience.audio.clip.name);
		Assert.True(ambience.audio.isPlaying);
		Host.Step();
		Assert.Single(GameObject.FindGameObjectsWithTag("Ambiance"));
		Assert.True(ambience);

		UnityEngine.Random.seed = 3;
		Host.LoadScene("World1Vache");
		Host.Step();
		Assert.True(Find("Go").audio.isPlaying);
		AudioSource cry = Find("AnimalDroit").audio;
		Assert.Contains(cry.clip.name, new[] { "Meuh", "Bee" });
		Assert.False(cry.isPlaying);
		AssertNoScriptError();
	}

	[Fact]
	public void SilenceMutesClicksAndGoAndTheAmbiencePlaysOnlyInItsOwnState()
	{
		SoundScenes();
		AudioSource ambience = Find("Ambiance").audio;
		foreach (int state in new[] { 0, 2 })
		{
			PlayerPrefs.SetInt("BoutonSons", state);
			Host.LoadScene("Accueil");
			Host.Step();
			Click(Find("Credits"));
			Assert.Equal(state != 0, Find("Credits").audio.isPlaying);
			Tap(Find("Fun"));
		}
		Assert.Equal("SceneChoixLevelFun", ambience.clip.name);
		Assert.False(ambience.isPlaying);
		Host.LoadScene("Accueil");
		Host.Step();
		Tap(Find("Warrior"));
		Assert.Equal("SceneChoixLevelFun", ambience.clip.name);

		PlayerPrefs.SetInt("BoutonSons", 0);
		Host.LoadScene("World1Vache");
		Host.Step();
		Assert.False(Find("Go").audio.isPlaying);
	}
	// ---- 38. Tutorial ----

	static GameObject TutoAnimal(string name, GameObject step, float x, float y)
	{
		GameObject go = Level.Make(name, new Vector3(x, y, 0), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(Rigidbody));
		go.transform.parent = step.transform;
		go.tag = "HorsEnclos";
		go.AddComponent<SphereCollider>().radius = 0.7f;
		go.collider.isTrigger = true;
		go.AddComponent<ControlAnimalDidacticiel>().PrefabScoreAnimalMoinDix = Level.Prefab("-10");
		MouseDragDidacticiel drag = go.AddComponent<MouseDragDidacticiel>();
		drag.BoundsEnclosGauche = Find("DropEnclosGauche");
		drag.BoundsEnclosDroit = Find("DropEnclosDroit");
		return go;
	}

	/// <summary>The tutorial scene: two pens, the drag step, the gift step and the buttons.</summary>
	static void Tutorial()
	{
		MakeCamera();
		Level.Wall("DropEnclosGauche", -6.4f, 0, 3.6f, 3.6f);
		Level.Wall("DropEnclosDroit", 6.4f, 0, 3.6f, 3.6f);
		GameObject drag = Level.Make("Etape1", Vector3.zero), gift = Level.Make("Etape2", Vector3.zero);
		TutoAnimal("AnimalGaucheVache", drag, -1, 2);
		TutoAnimal("AnimalDroitVache", drag, 1, 2);
		TutoAnimal("AnimalGaucheMouton", gift, -1, -3);
		GameObject cadeau = Level.Make("Cadeau", new Vector3(2, -3, 0), typeof(SpriteRenderer), typeof(AudioSource), typeof(SphereCollider), typeof(CadeauxDidacticiel));
		cadeau.transform.parent = gift.transform;
		cadeau.collider.isTrigger = true;
		cadeau.GetComponent<CadeauxDidacticiel>().PrefabFumeeApparition = Level.Prefab("Fumee");
		Didacticiel tuto = Level.Make("Didacticiel", Vector3.zero).AddComponent<Didacticiel>();
		tuto.TabDidacticiels = new[] { drag, gift };
		tuto.SpriteDoigt1 = Level.Make("Doigt1", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		tuto.SpriteDoigt2 = Level.Make("Doigt2", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		tuto.SpriteDoigt3 = Level.Make("Doigt3", Vector3.zero, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		Level.Make("Suivant", new Vector3(7, -4, 0), typeof(BoxCollider), typeof(BoutonSuivant));
		Level.Make("Fin", new Vector3(7, 4, 0), typeof(BoxCollider), typeof(BoutonEnd));
	}

	static readonly Vector3 PenLeft = new Vector3(-6.4f, 0.5f, 0), PenRight = new Vector3(6.4f, 0.5f, 0);

	[Fact]
	public void TutorialMovesOnOnceBothAnimalsArePennedThenTheGiftPensTheLeftAnimalAndEnds()
	{
		Scene("SceneHistoire");
		Open("Didacticiel", Tutorial);
		Assert.Null(Find("Etape2"));
		Level.Drag(Find("AnimalGaucheVache").transform.position, PenLeft);
		Assert.NotNull(Find("Etape1"));
		Level.Drag(Find("AnimalDroitVache").transform.position, PenRight);
		Assert.Null(Find("Etape1"));
		Assert.NotNull(Find("Etape2"));

		GameObject animal = Find("AnimalGaucheMouton");
		Level.Drag(animal.transform.position, Find("Cadeau").transform.position);
		Host.Step();
		Assert.Equal("EnclosGauche", animal.tag);
		Assert.True(Find("DropEnclosGauche").collider.bounds.Contains(animal.transform.position));
		Assert.False(Find("Cadeau").renderer.enabled);
		Host.Run(0.2f);
		Assert.Equal("SceneHistoire", Loaded);
		Assert.Equal(1, PlayerPrefs.GetInt("Tuto"));
		Assert.Equal("Fun", PlayerPrefs.GetString("Mode"));
		AssertNoScriptError();
	}

	[Fact]
	public void AWrongPenExplodesTheAnimalAndRestartsTheStepFromNothing()
	{
		Open("Didacticiel", Tutorial);
		Vector3 start = Find("AnimalDroitVache").transform.position;
		Level.Drag(start, new Vector3(3, 3, 0));
		Assert.Equal(start, Find("AnimalDroitVache").transform.position);
		Level.Drag(start, PenRight);
		GameObject wrong = Find("AnimalGaucheVache");
		Level.Drag(wrong.transform.position, PenRight);
		Assert.True(wrong.GetComponent<Animator>().GetBool("Explose"));
		Host.Run(2.1f);
		Assert.False(wrong);
		Assert.Equal("Didacticiel", Loaded);
		Level.Drag(Find("AnimalGaucheVache").transform.position, PenLeft);
		Assert.NotNull(Find("Etape1"));
	}

	[Fact]
	public void TutorialButtonsShowTheNextStepOrEndIt()
	{
		Scene("SceneHistoire");
		Open("Didacticiel", Tutorial);
		Tap(Find("Suivant"));
		Assert.NotNull(Find("Etape2"));
		Assert.Null(Find("Etape1"));
		Tap(Find("Fin"));
		Assert.Equal("SceneHistoire", Loaded);
		Assert.Equal(1, PlayerPrefs.GetInt("Tuto"));
	}

	[Fact]
	public void TntExplodesTheAnimalsItTouchesAndRestartsItsStep()
	{
		Open("Didacticiel", () =>
		{
			GameObject step = Level.Make("3", Vector3.zero);
			GameObject tnt = Level.Make("TNT", Vector3.zero, typeof(Animator), typeof(AudioSource), typeof(SphereCollider), typeof(TNTDidacticiel));
			tnt.transform.parent = step.transform;
			tnt.transform.localScale = new Vector3(2, 2, 2);
			tnt.collider.isTrigger = true;
			tnt.GetComponent<TNTDidacticiel>().PrefabDidacticiel3 = Level.Prefab("Etape3");
			GameObject animal = Level.Make("AnimalDroitVache", new Vector3(0.8f, 0, 0), typeof(SpriteRenderer), typeof(SphereCollider), typeof(ControlAnimalDidacticiel));
			animal.tag = "HorsEnclos";
			animal.GetComponent<ControlAnimalDidacticiel>().PrefabScoreAnimalMoinDix = Level.Prefab("-10");
		});
		GameObject old = Find("3"), animal = Find("AnimalDroitVache");
		Host.Step();
		Assert.True(Find("TNT").GetComponent<Animator>().GetBool("Explosion"));
		Assert.Equal(Vector3.one, Find("TNT").transform.localScale);
		ControlAnimalDidacticiel control = animal.GetComponent<ControlAnimalDidacticiel>();
		Assert.True(control.flagAdetruire && !control.CanPick && !animal.collider.enabled);
		Assert.Equal("DessusEnclos", animal.renderer.sortingLayerName);
		Assert.NotNull(Find("-10(Clone)"));
		Host.Run(1);
		Assert.False(old);
		Assert.NotNull(Find("3"));
		Assert.Null(Find("-10(Clone)"));
		AssertNoScriptError();
	}
}
