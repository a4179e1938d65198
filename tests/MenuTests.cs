// Menus, sound, tutorial, ads, links and effects: small scenes holding the objects
// each script looks up, driven by taps, NGUI clicks, keys, scene loads and frames.
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Each test registers small scenes with Host, loads one, drives it with taps, NGUI clicks, keys
/// and frames, then reads PlayerPrefs, the loaded scene name and component state. The base
/// constructor restores every writable static to its launch value and resets Host, so statics such
/// as Ambiance.instance start empty in each test.
/// </summary>
public class MenuTests : GameTest, IDisposable
{
	/// <summary>After each test: no script threw.</summary>
	public void Dispose() { AssertNoScriptError(); }

	/// <summary>
	/// Registering builds nothing. A registered scene becomes current through Load or Open, or when
	/// a script loads it by name, as a tap on a StartScene does.
	/// </summary>
	static void Scene(string name, Action build) { Host.RegisterScene(name, build); }
	/// <summary>
	/// Destinations that a test only needs to reach and name-check get nothing but a camera.
	/// </summary>
	static void Empty(params string[] names) { foreach (string n in names) Scene(n, () => MakeCamera()); }
	/// <summary>
	/// One frame runs after the load so the new scene's scripts have run before the test reads
	/// their state. LoadLevel in the base class does the same.
	/// </summary>
	static void Load(string name) { Host.LoadScene(name); Host.Step(); }
	/// <summary>
	/// Tests often Load the same name again later, in loops, to rebuild the scene under new
	/// PlayerPrefs.
	/// </summary>
	static void Open(string name, Action build) { Scene(name, build); Load(name); }
	static string Loaded => Application.loadedLevelName;
	/// <summary>
	/// PlayerPrefs.GetInt gives 0 for a missing key, so a check for 0 also passes when nothing was
	/// saved.
	/// </summary>
	static int Int(string key) => PlayerPrefs.GetInt(key);
	static string Str(string key) => PlayerPrefs.GetString(key);
	/// <summary>
	/// Every object made this way sits at the origin. Button places its object along x instead.
	/// </summary>
	static GameObject Make(string name, params Type[] scripts) => Level.Make(name, Vector3.zero, scripts);
	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, and then GetComponent throws,
	/// so a wrong name fails the test at once.
	/// </summary>
	static T Get<T>(string name) => Find(name).GetComponent<T>();
	static SpriteRenderer Sprite(string name) => Get<SpriteRenderer>(name);
	/// <summary>
	/// Null means the renderer holds no sprite. Tests compare against null to mean that no medal is
	/// shown.
	/// </summary>
	static string Shown(string name) => Sprite(name).sprite == null ? null : Sprite(name).sprite.name;
	/// <summary>
	/// A disabled collider is the tests' sign that a button cannot be tapped, as with a locked
	/// level or speed.
	/// </summary>
	static bool Hit(string name) => Find(name).collider.enabled;
	/// <summary>
	/// Returns the script rather than the GameObject, so a test can set the script's fields in one
	/// expression.
	/// </summary>
	static T Button<T>(string name, float x) where T : Component => Button(name, x, typeof(T)).GetComponent<T>();
	/// <summary>
	/// The float cast avoids integer division. At 800 by 600, int division would give 1, while this
	/// gives about 1.33.
	/// </summary>
	static float Aspect => (float)Camera.main.pixelWidth / Camera.main.pixelHeight;

	/// <summary>
	/// A tappable object: a box collider for hits and a sprite renderer for what it shows. Tap aims
	/// at a world position, so tests space buttons a few units apart along x to keep each tap on
	/// one collider.
	/// </summary>
	static GameObject Button(string name, float x, params Type[] scripts)
	{
		GameObject go = Level.Make(name, new Vector3(x, 0, 0), typeof(BoxCollider), typeof(SpriteRenderer));
		foreach (Type t in scripts) go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// The child is made at the parent's world position and then parented, so it starts exactly on
	/// the parent.
	/// </summary>
	static GameObject Child(GameObject parent, string name, params Type[] scripts)
	{
		GameObject go = Level.Make(name, parent.transform.position, scripts);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Takes key/value pairs in turn. For example, Prefs("Mode", "Classic", "Speed", 1) calls
	/// SetString for Mode and SetInt for Speed. Values must be strings or boxed ints, because the
	/// (int) unboxing cast throws for a float. An odd count runs past the array's end.
	/// </summary>
	static void Prefs(params object[] pairs)
	{
		for (int i = 0; i < pairs.Length; i += 2)
			if (pairs[i + 1] is string) PlayerPrefs.SetString((string)pairs[i], (string)pairs[i + 1]);
			else PlayerPrefs.SetInt((string)pairs[i], (int)pairs[i + 1]);
	}

	// ---- 31. Navigation ----

	[Fact]
	public void ModeButtonSavesModeAndLevelPageWaitsForATap()
	{
		// Speed starts at 3 so the check after the Fun tap can show ResetSpeed bringing it back to
		// 1.
		PlayerPrefs.SetInt("Speed", 3);
		Scene("World3Sable", () => { MakeCamera(); Button<StartSceneNGUI>("Retour", 3).NomScene = "SceneChoixLevel"; });
		Scene("SceneChoixLevel", () =>
		{
			MakeCamera();
			// The page gets two sprites. After choosing Fun and clicking World3Sable, the check
			// expects the one named "World3SableFun", which matches the chosen world and mode.
			Make("Chargement", typeof(SpriteRenderer)).AddComponent<PageChargement>().ListSprite.AddRange(new[] { new Sprite("Default"), new Sprite("World3SableFun") });
			// The loading picture and the Go sprite start hidden, so seeing them enabled later
			// proves the level click turned them on.
			Sprite("Chargement").enabled = false;
			Make("Go", typeof(SpriteRenderer)).renderer.enabled = false;
			Button<StartSceneNGUI>("World3Sable", 3).NomScene = "World3Sable";
		});
		// Only this scene is loaded now; the other two are entered by the taps and clicks below.
		Open("SceneChoixMode", () =>
		{
			MakeCamera();
			// No mode string is set on this StartScene, yet the check after the tap expects Mode
			// saved as "Fun" and Speed reset to 1.
			StartScene fun = Button<StartScene>("Fun", 2);
			fun.ChoixMode = fun.ResetSpeed = true;
			fun.NomScene = "SceneChoixLevel";
		});
		Tap(Find("Fun"));
		Assert.Equal(("SceneChoixLevel", "Fun", 1), (Loaded, Str("Mode"), Int("Speed")));
		Click(Find("World3Sable"));
		// After a second of frames the page shows its picture but stays on SceneChoixLevel,
		// because it waits for a tap before loading the world.
		Host.Run(1);
		Assert.Equal((true, true, "World3SableFun", "SceneChoixLevel"), (Sprite("Chargement").enabled, Sprite("Go").enabled, Shown("Chargement"), Loaded));
		// The origin is clear of the World3Sable button at x 3, so this tap hits the page and not
		// the button.
		Tap(Vector3.zero);
		Assert.Equal("World3Sable", Loaded);
		// A page without the loading picture waits for a tap all the same.
		Click(Find("Retour"));
		// This frame lets the click's scene load finish before the tap.
		Host.Step();
		Tap(Vector3.zero);
		Assert.Equal("SceneChoixLevel", Loaded);
	}

	[Fact]
	public void CameraKeepsFiveToThreeAndEscapeGoesBackOrQuits()
	{
		Scene("SceneChoixDifficulty", () => { MakeCamera().gameObject.AddComponent<AspectRatio>(); Button("BoutonSortie", 6); });
		// 800 by 600 is 4:3. AspectRatio is expected to bring the main camera to 5:3, which is
		// checked to two decimal places.
		Screen.width = 800; Screen.height = 600;
		// Time is paused before the load so the check after it shows that entering this scene sets
		// the time scale back to 1.
		Time.timeScale = 0;
		Open("SceneChoixLevel", () =>
		{
			MakeCamera().gameObject.AddComponent<AspectRatio>();
			Button<StartScene>("BoutonRetour", -6).NomScene = "SceneChoixDifficulty";
		});
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(5f / 3f, Aspect, 2);
		// Widening to 1200 by 600, which is 2:1, checks that the 5:3 camera holds as the screen
		// changes.
		Screen.width = 1200;
		// Escape is held for two frames and then released. The check expects a single step back to
		// SceneChoixDifficulty, and no quit, even though the key stayed down.
		foreach (bool down in new[] { true, true, false }) { Input.SetKey(KeyCode.Escape, down); Host.Step(); }
		Assert.Equal(("SceneChoixDifficulty", false), (Loaded, Application.quitRequested));
		Assert.Equal(5f / 3f, Aspect, 2);
		// A fresh Escape on the difficulty scene, which has no page to return to, is expected to
		// request quitting.
		Input.SetKey(KeyCode.Escape, true);
		Host.Step();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void ModeChoiceOpensTheStoryInFunKeepsItsObjectsAndTutorialButtonHidesOnceDone()
	{
		Empty("SceneChoixLevel", "Didacticiel");
		// The story scene holds one object for each mode. After Fun is chosen, only the Fun one is
		// expected to remain.
		Scene("SceneHistoire", () =>
		{
			Make("ClassicOnly", typeof(WhichMode)).GetComponent<WhichMode>().isClassicMode = true;
			Make("FunOnly", typeof(WhichMode)).GetComponent<WhichMode>().isFunMode = true;
		});
		Open("Accueil", () =>
		{
			MakeCamera();
			Button<ChoixMode>("Fun", -6).Mode = "Fun";
			StartScene play = Button<StartScene>("Jouer", -3);
			play.NomScene = "SceneChoixLevel";
			// With bHistoire set, the tap is expected to land in SceneHistoire instead of
			// NomScene.
			play.bHistoire = true;
			Button("Tuto", 0, typeof(StartDidacticiel));
			// Unity names an instantiated prefab with "(Clone)" after the prefab's name, which is
			// the name the check looks for.
			Button<LoadPrefabLevel>("Page", 3).PrefabLevel = Level.Prefab("LevelPage");
		});
		Click(Find("Page"));
		Assert.NotNull(Find("LevelPage(Clone)"));
		Tap(Find("Fun"));
		Tap(Find("Jouer"));
		Assert.Equal(("SceneHistoire", "Fun"), (Loaded, Str("Mode")));
		// A Unity object converts to false when it is null or destroyed, so one expression checks
		// that one object is present and the other is absent.
		Assert.True(Find("FunOnly") && !Find("ClassicOnly"));
		Load("Accueil");
		Tap(Find("Tuto"));
		Assert.Equal("Didacticiel", Loaded);
		// A saved Tuto of 1 is expected to make the tutorial button disappear on the next load of
		// the home scene.
		PlayerPrefs.SetInt("Tuto", 1);
		Load("Accueil");
		Assert.Null(Find("Tuto"));
	}

	// ---- 32. Speed choice; 33. Progress display ----

	static void Medals(Medaille m) { m.MedailleBronze = new Sprite("Bronze"); m.MedailleArgent = new Sprite("Argent"); m.MedailleOr = new Sprite("Or"); }
	/// <summary>
	/// Sets the bronze threshold to 500 for Classic at speeds 1 to 3, with keys such as
	/// ValueMedailleBronzeClassic2.
	/// </summary>
	static void Thresholds() { for (int s = 1; s <= 3; s++) PlayerPrefs.SetInt("ValueMedailleBronzeClassic" + s, 500); }
	static string Text(string name) => Get<TextMesh>(name).text;

	/// <summary>A level button with its lock and medal two levels below it, and its score.</summary>
	static void LevelButton(string world, string lockedBy, float x)
	{
		// The button holds a "Sprites" child, which holds the lock and the medal. The score text
		// is a separate object at the origin. The lock watches the previous level's score key and
		// the score text watches its own. For example, LevelButton("World3Sable", "World1Vache",
		// x) gives Locked.Monde "ScoreWorld1Vache" and WorldScoreGlobal.Monde "ScoreWorld3Sable".
		GameObject sprites = Child(Button(world, x, typeof(StartSceneNGUI)), "Sprites");
		Get<StartSceneNGUI>(world).NomScene = world;
		Child(sprites, "Locked" + world, typeof(SpriteRenderer), typeof(Locked)).GetComponent<Locked>().Monde = "Score" + lockedBy;
		Medals(Child(sprites, "Medaille" + world, typeof(SpriteRenderer), typeof(Medaille)).GetComponent<Medaille>());
		Make("Score" + world, typeof(TextMesh), typeof(WorldScoreGlobal)).GetComponent<WorldScoreGlobal>().Monde = "Score" + world;
	}

	/// <summary>
	/// The speed page: a hidden fade, a sprite for each speed, particles, one level button at x -4,
	/// and three speed buttons named "1", "2" and "3".
	/// </summary>
	static void SpeedChoice()
	{
		MakeCamera();
		Make("Fade", typeof(SpriteRenderer), typeof(ChangementSpeed)).renderer.enabled = false;
		Make("Mode", typeof(SpriteRenderer), typeof(SpriteMode)).GetComponent<SpriteMode>().TabSprite = new[] { new Sprite("x1"), new Sprite("x2"), new Sprite("x3") };
		Make("Particles", typeof(ParticleSystem));
		LevelButton("World3Sable", "World1Vache", -4);
		Animator[] anims = new Animator[3];
		// Speed buttons go at x 0, 2 and 4, named by their speed.
		for (int i = 0; i < 3; i++) anims[i] = Button((i + 1).ToString(), 2 * i, typeof(ChoixSpeed), typeof(Animator)).GetComponent<Animator>();
		foreach (Animator a in anims)
		{
			ChoixSpeed s = a.GetComponent<ChoixSpeed>();
			// Every speed button gets all three animators, so a choice can turn its own animation
			// on and the others off.
			s.AnimBouton1 = anims[0]; s.AnimBouton2 = anims[1]; s.AnimBouton3 = anims[2];
			s.SLocked = new Sprite("Locked"); s.SUnlocked = new Sprite("Unlocked");
			s.Particles = Get<ParticleSystem>("Particles");
			// Each speed button also gets the level's lock, medal and score, so it can redraw them
			// for the new speed.
			s.ChangeLocked = new[] { Get<Locked>("LockedWorld3Sable") };
			s.ChangeMedaille = new[] { Get<Medaille>("MedailleWorld3Sable") };
			s.ChangeScore = new[] { Get<WorldScoreGlobal>("ScoreWorld3Sable") };
		}
	}

	[Fact]
	public void ChoosingASpeedSavesFadesAndRefreshesTheChoice()
	{
		Thresholds();
		// At Classic speed 1 the previous level's 600 clears the 500 bronze, and World3Sable's
		// saved medal 3 is expected to show "Or". No speed-2 keys are saved, so after choosing 2
		// the level is expected locked, with no medal and a score of "0".
		Prefs("Mode", "Classic", "Speed", 1, "ScoreWorld1VacheClassic1", 600, "MedailleWorld3SableClassic1", 3, "ScoreWorld3SableClassic1", 900);
		Open("SceneChoixLevel", SpeedChoice);
		Assert.Equal(("Or", "x1"), (Shown("MedailleWorld3Sable"), Shown("Mode")));
		Click(Find("2"));
		Assert.Equal((2, true, false), (Int("Speed"), Get<Animator>("2").enabled, Get<Animator>("1").enabled));
		// The particles are expected to move onto the chosen button.
		Assert.Equal(Find("2").transform.position, Find("Particles").transform.position);
		Assert.Equal((true, false, null, "0", "x2"), (Sprite("LockedWorld3Sable").enabled, Hit("World3Sable"), Shown("MedailleWorld3Sable"), Text("ScoreWorld3Sable"), Shown("Mode")));
		Assert.True(Sprite("Fade").enabled);
		// The fade is expected to switch itself off within 9 of run time.
		Host.Run(9);
		Assert.False(Sprite("Fade").enabled);
	}

	[Fact]
	public void SpeedsUnlockAboveTheBronzeScoreOfTheSpeedBelow()
	{
		Thresholds();
		Prefs("Mode", "Classic", "Speed", 1);
		// Only registered here, because each pass of the loop loads the scene afresh under its own
		// scores.
		Scene("SceneChoixLevel", SpeedChoice);
		// Each row holds the speed-1 score, the speed-2 score, and whether speeds 2 and 3 unlock.
		// For example, {500, 900, 0, 1}: 500 is not above the 500 threshold, so speed 2 stays
		// locked, but 900 at speed 2 unlocks speed 3. Each speed depends only on the one directly
		// below it.
		foreach (int[] c in new[] { new[] { 0, 0, 0, 0 }, new[] { 500, 900, 0, 1 }, new[] { 501, 0, 1, 0 }, new[] { 900, 501, 1, 1 } })
		{
			Prefs("ScoreWorld1VacheClassic1", c[0], "ScoreWorld1VacheClassic2", c[1]);
			Load("SceneChoixLevel");
			for (int s = 2; s <= 3; s++)
				Assert.Equal((c[s] == 1, c[s] == 1 ? "Unlocked" : "Locked"), (Hit(s.ToString()), Shown(s.ToString())));
		}
		// Clicking the speed already chosen is expected to start no fade.
		Click(Find("1"));
		Assert.False(Sprite("Fade").enabled);
	}

	[Fact]
	public void LevelChoiceShowsSavedLocksMedalsAndScores()
	{
		Thresholds();
		// 499 is under the 500 bronze, so World3Sable stays locked. World3Sable's 500 is enough to
		// unlock World2Eau, so for levels the threshold itself counts, while speeds need a score
		// strictly above it. The medal value 1 is expected to show "Bronze".
		Prefs("Mode", "Classic", "Speed", 1, "ScoreWorld1VacheClassic1", 499, "ScoreWorld3SableClassic1", 500, "MedailleWorld2EauClassic1", 1);
		Open("SceneChoixLevel", () =>
		{
			MakeCamera();
			LevelButton("World3Sable", "World1Vache", -3);
			LevelButton("World2Eau", "World3Sable", 3);
		});
		Assert.Equal((true, false, null, "500"), (Sprite("LockedWorld3Sable").enabled, Hit("World3Sable"), Shown("MedailleWorld3Sable"), Text("ScoreWorld3Sable")));
		Assert.Equal((false, true, "Bronze", "0"), (Sprite("LockedWorld2Eau").enabled, Hit("World2Eau"), Shown("MedailleWorld2Eau"), Text("ScoreWorld2Eau")));
	}

	[Fact]
	public void ModeMedalNeedsEveryLevelAndEndsTheMode()
	{
		PlayerPrefs.SetInt("Speed", 1);
		// The mode medal covers the levels listed in lvls, for Fun at speed 1.
		Scene("SceneChoixDifficulty", () =>
		{
			Medaille medal = Make("MedailleFun", typeof(SpriteRenderer), typeof(Medaille)).GetComponent<Medaille>();
			Medals(medal);
			medal.ChoixDiff = true;
			medal.mode = "Fun";
			medal.lvls = new[] { "World1Vache", "World3Sable" };
		});
		// Each case holds the World1Vache medal, the World3Sable medal and the expected sprite.
		// The shown medal is the lowest across the levels: (2, 3) gives Argent, and any 0 gives
		// none. EndFun is expected to become 1 whenever a medal shows. The Classic medal of 3 is
		// saved to check that the other mode is ignored.
		foreach (var c in new[] { (1, 0, (string)null), (3, 1, "Bronze"), (2, 3, "Argent"), (3, 3, "Or") })
		{
			// EndFun is reset to 0 on each pass so every case shows its own result.
			Prefs("MedailleWorld1VacheFun1", c.Item1, "MedailleWorld3SableFun1", c.Item2, "MedailleWorld3SableClassic1", 3, "EndFun", 0);
			Load("SceneChoixDifficulty");
			Assert.Equal((c.Item3, c.Item3 == null ? 0 : 1), (Shown("MedailleFun"), Int("EndFun")));
		}
	}

	[Fact]
	public void ClassicUnlocksFromAFunMedalAndNextModeBannerShows()
	{
		Scene("SceneChoixDifficulty", () =>
		{
			MakeCamera();
			// The Classic button starts untappable. LockedDifficulty is expected to turn its
			// collider on and remove the padlock once a Fun medal is saved.
			Button("Classic", 0).collider.enabled = false;
			Make("Cadenas", typeof(LockedDifficulty)).GetComponent<LockedDifficulty>().BoxClassic = Get<BoxCollider>("Classic");
		});
		Scene("World1Vache", () =>
		{
			MakeCamera();
			Make("ScoreTotal", typeof(GUIText));
			// Each mode's banner offers the next mode. In Classic the FUN banner shows, in Fun the
			// WARRIOR banner shows, and the total score stays hidden until the shown banner is
			// tapped.
			Button("FUN", -3, typeof(UnlockedFunOrWarrior));
			Button("WARRIOR", 3, typeof(UnlockedFunOrWarrior));
		});
		foreach (int medal in new[] { 0, 1 })
		{
			PlayerPrefs.SetInt("MedailleWorld1VacheFun1", medal);
			Load("SceneChoixDifficulty");
			Assert.Equal((medal == 1, medal == 1), (Hit("Classic"), Find("Cadenas") == null));
		}
		foreach (string mode in new[] { "Classic", "Fun" })
		{
			PlayerPrefs.SetString("Mode", mode);
			Load("World1Vache");
			GameObject shown = Find(mode == "Classic" ? "FUN" : "WARRIOR"), hidden = Find(mode == "Classic" ? "WARRIOR" : "FUN");
			Assert.Equal((true, false, false), (shown.renderer.enabled, hidden.renderer.enabled, Find("ScoreTotal").guiText.enabled));
			Tap(shown);
			Assert.True(!shown.renderer.enabled && Find("ScoreTotal").guiText.enabled);
		}
	}

	[Fact]
	public void ScoreSpriteStaysGreyBelowTheModesThreshold()
	{
		// Each mode is compared with its own threshold. For Classic, 600 clears the 500 bronze, so
		// red stays 1. For Fun, 600 falls short of the 1000 silver, so the sprite stays grey at
		// 0.5.
		Prefs("Speed", 1, "ValueMedailleBronzeClassic1", 500, "ValueMedailleArgentFun1", 1000, "ScoreWorld1VacheClassic1", 600, "ScoreWorld1VacheFun1", 600);
		Scene("World1Vache", () => Make("Suivant", typeof(SpriteRenderer), typeof(FonduScore)).GetComponent<FonduScore>().isGrise = true);
		foreach (string mode in new[] { "Classic", "Fun" })
		{
			PlayerPrefs.SetString("Mode", mode);
			Load("World1Vache");
			// The sprite starts fully transparent and is expected to fade in within 4 of run time.
			Assert.Equal(0f, Sprite("Suivant").color.a);
			Host.Run(4);
			Assert.True(Sprite("Suivant").color.a >= 1f);
			Assert.Equal(mode == "Classic" ? 1f : 0.5f, Sprite("Suivant").color.r);
		}
	}

	// ---- 34. First setup ----

	[Fact]
	public void FirstSetupWipesSavesStoresThresholdsAndSetsQualityByPlatform()
	{
		// Checks the host's reported memory before the per-platform quality checks below.
		Assert.True(SystemInfo.systemMemorySize >= 1600);
		Scene("Accueil", () =>
		{
			// With Reset set, loading the home scene is expected to wipe all saves and then store
			// the thresholds. The one bronze field fills every Classic speed, as
			// ValueMedailleBronzeClassic3 shows. ValueMedailleOrClassic2 is expected at 2000
			// although no field sets it here.
			ResetScore reset = Make("Reset").AddComponent<ResetScore>();
			reset.Reset = true;
			reset.MedailleBronzeClassic = 400;
			reset.MedailleArgentFun = 1200;
		});
		// The expected quality is 3 on Linux and 4 on Android and iPhone.
		foreach (var c in new[] { (RuntimePlatform.LinuxPlayer, 3), (RuntimePlatform.Android, 4), (RuntimePlatform.IPhonePlayer, 4) })
		{
			// Saves and quality are seeded again on each pass, so each load has something to wipe
			// and a quality to change.
			Prefs("ScoreWorld1VacheClassic1", 900, "Tuto", 1);
			QualitySettings.SetQualityLevel(0);
			Application.platform = c.Item1;
			Load("Accueil");
			Assert.False(PlayerPrefs.HasKey("ScoreWorld1VacheClassic1") || PlayerPrefs.HasKey("Tuto"));
			Assert.Equal((400, 1200, 2000, c.Item2), (Int("ValueMedailleBronzeClassic3"), Int("ValueMedailleArgentFun1"), Int("ValueMedailleOrClassic2"), QualitySettings.GetQualityLevel()));
		}
	}

	// ---- 35. Music; 36. Sound button; 37. Sound effects and ambience ----

	/// <summary>The music set each scene holds: three tracks under the manager.</summary>
	static void Musics()
	{
		// Three tracks tagged Musique sit under one parent. The Music script is added last, after
		// the tracks exist. The first clip gets 3 and the others 60, so the first ends early in
		// the tests.
		GameObject musics = Make("Musics");
		for (int i = 1; i <= 3; i++)
		{
			GameObject track = Child(musics, "Tidy up " + i, typeof(AudioSource));
			track.tag = "Musique";
			track.audio.clip = new AudioClip("Track" + i, i == 1 ? 3f : 60f);
		}
		musics.AddComponent<Music>();
	}

	/// <summary>
	/// Tracks are looked up with " Global" added to their names. The tests expect the surviving
	/// music set to carry those names, and the manager to be named "MusicGlobal".
	/// </summary>
	static AudioSource Track(int i) => Find("Tidy up " + i + " Global").audio;
	static (bool, bool, bool) Playing => (Track(1).isPlaying, Track(2).isPlaying, Track(3).isPlaying);

	/// <summary>
	/// A looping ambience tagged Ambiance that does not play on awake. It starts on the first clip,
	/// and its list holds one clip for each name, which the tests later compare by clip name.
	/// </summary>
	static GameObject Ambience(params string[] clips)
	{
		GameObject go = Make("Ambiance", typeof(AudioSource));
		go.tag = "Ambiance";
		go.audio.loop = true;
		go.audio.playOnAwake = false;
		go.audio.clip = new AudioClip(clips[0], 60);
		go.AddComponent<Ambiance>().ListClip = Array.ConvertAll(clips, c => new AudioClip(c, 60));
		return go;
	}

	/// <summary>A level as far as the music sees it: the music set, the level's start, some buttons.</summary>
	static void MusicLevel(params Type[] buttons)
	{
		MakeCamera();
		Musics();
		Make("ManagerAnimation").AddComponent<AnimeFinMonde>().enabled = false;
		// Each button is named after its script type and placed at x 0, 3, 6 and so on.
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i].Name, 3 * i, buttons[i]);
	}

	[Fact]
	public void OneMusicManagerPlaysMenuThenGameTracksAndRestarts()
	{
		// The level carries its own music set and a tagged level ambience. The checks expect the
		// set from Accueil to be kept, the level's copy removed, and the level ambience disabled.
		Scene("World1Vache", () => { MusicLevel(); Button<StartScene>("BoutonFindePartie_0", 0).NomScene = "Accueil"; Make("AmbianceNiveau", typeof(AudioSource)).tag = "Ambiance"; });
		Open("Accueil", () => { MakeCamera(); Musics(); });
		// With no saved value, BoutonSons is expected to become 2 on the first load.
		Assert.Equal((2, "MusicGlobal"), (Int("BoutonSons"), Get<Music>("MusicGlobal").name));
		Assert.Equal((true, false, false), Playing);
		// 3.5 is past the 3-long first clip, so the second track is expected to have taken over.
		Host.Run(3.5f);
		Assert.Equal((false, true, false), Playing);
		Load("World1Vache");
		// Entering a level is expected to switch to the third track at pitch 1, since no Warrior
		// mode is saved.
		Assert.Equal((false, false, true), Playing);
		Assert.Equal(1f, Track(3).pitch);
		Assert.Null(Find("Musics") ?? Find("Tidy up 1"));
		Assert.False(Find("AmbianceNiveau").audio.enabled);
		Tap(Find("BoutonFindePartie_0"));
		Host.Step();
		Assert.Equal("Accueil", Loaded);
		Assert.Equal((true, false, false), Playing);
		// Exactly three Musique objects after the return home shows that no second music set was
		// left behind.
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Musique").Length);
	}

	[Fact]
	public void WarriorTrackPlaysFasterAndMusicButtonPauses()
	{
		Scene("World1Vache", () => MusicLevel(typeof(BoutonSon), typeof(PauseMusic)));
		Open("Accueil", Musics);
		PlayerPrefs.SetString("Mode", "Warrior");
		Load("World1Vache");
		// Starting from the default 2, three clicks step through 1 and 0 and back to 2, which
		// leaves music on. Warrior mode is expected to play the third track at pitch 1.2.
		for (int i = 0; i < 3; i++) Click(Find("BoutonSon"));
		Host.Step();
		Assert.Equal((false, false, true, 1.2f), (Track(1).enabled, Track(2).enabled, Track(3).isPlaying, Track(3).pitch));
		// PauseMusic toggles: the first tap disables every track and the second resumes the third.
		Tap(Find("PauseMusic"));
		Assert.False(Track(1).enabled || Track(2).enabled || Track(3).enabled);
		Tap(Find("PauseMusic"));
		Assert.True(Track(3).isPlaying);
	}

	[Fact]
	public void SoundButtonStepsMusicAmbienceSilenceAndBack()
	{
		Open("Accueil", () =>
		{
			MakeCamera();
			Musics();
			Ambience("Accueil");
			// The BoutonSon script sits on the parent, and its sprite renderer on a child named
			// "Sprite", which Shown reads.
			Child(Make("BoutonSon", typeof(BoxCollider)), "Sprite", typeof(SpriteRenderer));
			BoutonSon son = Find("BoutonSon").AddComponent<BoutonSon>();
			son.sprite0 = new Sprite("0"); son.sprite1 = new Sprite("1"); son.sprite2 = new Sprite("2");
		});
		AudioSource ambience = Find("Ambiance").audio;
		Assert.Equal("2", Shown("Sprite"));
		Tap(Find("BoutonSon"));
		// State 1 is ambience only: music is off and volume stays 1. State 0 is silence through
		// AudioListener.volume 0. State 2 brings music back with ambience off. Taps and NGUI
		// clicks both step the state.
		Assert.Equal((1, "1", false, false, true, 1f), (Int("BoutonSons"), Shown("Sprite"), Track(1).enabled, Track(2).enabled, ambience.enabled, AudioListener.volume));
		Click(Find("BoutonSon"));
		Assert.Equal((0, "0", false, 0f), (Int("BoutonSons"), Shown("Sprite"), ambience.enabled, AudioListener.volume));
		Tap(Find("BoutonSon"));
		Assert.Equal((2, "2", false, 1f), (Int("BoutonSons"), Shown("Sprite"), ambience.enabled, AudioListener.volume));
		Assert.Equal((true, false, false), Playing);
	}

	[Fact]
	public void SoundButtonAppliesEachSavedStateAtStart()
	{
		// Here the button's renderer is on the button itself, and the music is one tagged source
		// with no Music manager.
		Scene("Accueil", () =>
		{
			Make("Musique", typeof(AudioSource)).tag = "Musique";
			Ambience("Accueil");
			BoutonSon son = Make("BoutonSonAccueil", typeof(SpriteRenderer), typeof(BoutonSon)).GetComponent<BoutonSon>();
			son.sprite0 = new Sprite("0"); son.sprite1 = new Sprite("1"); son.sprite2 = new Sprite("2");
		});
		for (int state = 0; state <= 2; state++)
		{
			PlayerPrefs.SetInt("BoutonSons", state);
			Load("Accueil");
			// For a saved state s the sprite is named s, music plays only at 2, ambience only at
			// 1, and volume is 0 only at 0.
			Assert.Equal((state.ToString(), state == 2, state == 1, state == 0 ? 0f : 1f),
				(Shown("BoutonSonAccueil"), Find("Musique").audio.enabled, Find("Ambiance").audio.enabled, AudioListener.volume));
		}
	}

	/// <summary>
	/// Accueil is opened last, so it is current. SceneChoixLevel brings its own ambience, which is
	/// expected to give way to the one from Accueil. World1Vache holds the Go sound and the animal
	/// cries.
	/// </summary>
	static void SoundScenes()
	{
		Empty("SceneChoixDifficulty");
		Scene("SceneChoixLevel", () =>
		{
			Ambience("Accueil");
			MakeCamera().gameObject.AddComponent<AspectRatio>();
			Button<StartScene>("BoutonRetour", -6).NomScene = "SceneChoixDifficulty";
		});
		Scene("World1Vache", () =>
		{
			GameObject go = Make("Go", typeof(AudioSource), typeof(SoundGo));
			go.audio.playOnAwake = false;
			go.audio.clip = new AudioClip("Go", 2);
			Make("AnimalDroit").AddComponent<BruitageAnimal>().ListAudio = new[] { new AudioClip("Meuh", 1), new AudioClip("Bee", 1) };
		});
		Open("Accueil", () =>
		{
			MakeCamera();
			// The home ambience holds a clip for the home scene and one for the level choice, and
			// the later checks expect it to switch between them by scene.
			Ambience("Accueil", "SceneChoixLevelFun");
			Button<BruitageBouton>("Credits", 0).AudioClip = new AudioClip("Clic", 0.5f);
			foreach (string mode in new[] { "Fun", "Warrior" })
			{
				StartScene start = Button<StartScene>(mode, mode == "Fun" ? -3 : 3);
				start.ChoixMode = true;
				start.NomScene = "SceneChoixLevel";
			}
		});
	}

	[Fact]
	public void ClicksSoundAmbienceFollowsScenesAndWorldsSayGo()
	{
		// State 1 is the one in which the ambience plays.
		PlayerPrefs.SetInt("BoutonSons", 1);
		SoundScenes();
		AudioSource ambience = Find("Ambiance").audio;
		Tap(Find("Credits"));
		Assert.True(Find("Credits").audio.isPlaying);
		Tap(Find("Fun"));
		Assert.Equal(("SceneChoixLevel", "SceneChoixLevelFun", true), (Loaded, ambience.clip.name, ambience.isPlaying));
		// Assert.Single returns the only Ambiance object. Matching it to the home one shows that
		// the ambience survived the load and the level's copy was dropped.
		Assert.Equal(ambience.gameObject, Assert.Single(GameObject.FindGameObjectsWithTag("Ambiance")));
		Load("Accueil");
		Tap(Find("Warrior"));
		// Warrior is expected to use the same level-choice ambience clip as Fun.
		Assert.Equal("SceneChoixLevelFun", ambience.clip.name);
		// Back to the mode choice, by the back button or by Escape: the home ambience.
		Tap(Find("BoutonRetour"));
		Assert.Equal(("SceneChoixDifficulty", "Accueil"), (Loaded, ambience.clip.name));
		Load("Accueil");
		Tap(Find("Fun"));
		// Escape is pressed and released, which is expected to go back like the back button did.
		foreach (bool down in new[] { true, false }) { Input.SetKey(KeyCode.Escape, down); Host.Step(); }
		Assert.Equal(("SceneChoixDifficulty", "Accueil"), (Loaded, ambience.clip.name));
		// A fixed seed makes the cry's random pick repeatable, and either clip passes. The cry is
		// expected to be set but not yet playing.
		UnityEngine.Random.seed = 3;
		Load("World1Vache");
		Assert.True(Find("Go").audio.isPlaying);
		AudioSource cry = Find("AnimalDroit").audio;
		Assert.Contains(cry.clip.name, new[] { "Meuh", "Bee" });
		Assert.False(cry.isPlaying);
	}

	[Fact]
	public void SilenceMutesClicksAndGoAndAmbiencePlaysOnlyInItsState()
	{
		SoundScenes();
		// In states 2 and 0 the ambience still switches clip but never plays. The click sound
		// plays unless the state is 0. Ambiance.instance starts empty in each test because the
		// base constructor restores statics.
		foreach (int state in new[] { 2, 0 })
		{
			PlayerPrefs.SetInt("BoutonSons", state);
			Load("Accueil");
			Click(Find("Credits"));
			Assert.Equal(state != 0, Find("Credits").audio.isPlaying);
			Tap(Find("Fun"));
			Assert.Equal(("SceneChoixLevelFun", false), (Ambiance.instance.audio.clip.name, Ambiance.instance.audio.isPlaying));
		}
		Load("World1Vache");
		// The loop ends in state 0, so the Go sound is expected to stay silent.
		Assert.False(Find("Go").audio.isPlaying);
	}

	// ---- 38. Tutorial ----

	static void TutoAnimal(string name, GameObject step, float x, float y)
	{
		// A tutorial animal is a trigger sphere with a rigidbody, tagged HorsEnclos, made a child
		// of its step and given both pens for its drag checks.
		GameObject go = Child(step, name, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(Rigidbody), typeof(SphereCollider));
		go.transform.position = new Vector3(x, y, 0);
		go.tag = "HorsEnclos";
		go.collider.isTrigger = true;
		go.AddComponent<ControlAnimalDidacticiel>().PrefabScoreAnimalMoinDix = Level.Prefab("-10");
		MouseDragDidacticiel drag = go.AddComponent<MouseDragDidacticiel>();
		drag.BoundsEnclosGauche = Find("DropEnclosGauche");
		drag.BoundsEnclosDroit = Find("DropEnclosDroit");
	}

	/// <summary>The tutorial scene: two pens, the drag step, the gift step and the buttons.</summary>
	static void Tutorial()
	{
		MakeCamera();
		// Pens sit at x -6.4 and 6.4. PenLeft and PenRight drop points lie inside them.
		Level.Wall("DropEnclosGauche", -6.4f, 0, 3.6f, 3.6f);
		Level.Wall("DropEnclosDroit", 6.4f, 0, 3.6f, 3.6f);
		// The gift step is expected to be hidden at first, since Find misses inactive objects.
		GameObject drag = Make("Etape1"), gift = Make("Etape2");
		TutoAnimal("AnimalGaucheVache", drag, -1, 2);
		TutoAnimal("AnimalDroitVache", drag, 1, 2);
		TutoAnimal("AnimalGaucheMouton", gift, -1, -3);
		GameObject cadeau = Child(gift, "Cadeau", typeof(SpriteRenderer), typeof(AudioSource), typeof(SphereCollider), typeof(CadeauxDidacticiel));
		cadeau.transform.position = new Vector3(2, -3, 0);
		cadeau.collider.isTrigger = true;
		cadeau.GetComponent<CadeauxDidacticiel>().PrefabFumeeApparition = Level.Prefab("Fumee");
		Didacticiel tuto = Make("Didacticiel").AddComponent<Didacticiel>();
		tuto.TabDidacticiels = new[] { drag, gift };
		// One renderer serves as all three finger sprites.
		tuto.SpriteDoigt1 = tuto.SpriteDoigt2 = tuto.SpriteDoigt3 = Make("Doigt", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		Button("Suivant", 3, typeof(BoutonSuivant));
		Button("Fin", -3, typeof(BoutonEnd));
	}

	static readonly Vector3 PenLeft = new Vector3(-6.4f, 0.5f, 0), PenRight = new Vector3(6.4f, 0.5f, 0);
	/// <summary>
	/// The drag starts at the animal's current position, so it follows wherever the animal now
	/// stands.
	/// </summary>
	static void DragTo(string animal, Vector3 to) { Level.Drag(Find(animal).transform.position, to); }

	[Fact]
	public void TutorialMovesOnWhenBothArePennedAndGiftPensLeftAnimal()
	{
		Empty("SceneHistoire");
		Open("Didacticiel", Tutorial);
		Assert.Null(Find("Etape2"));
		// Penning one animal alone is expected to leave the first step in place.
		DragTo("AnimalGaucheVache", PenLeft);
		Assert.NotNull(Find("Etape1"));
		DragTo("AnimalDroitVache", PenRight);
		Assert.True(Find("Etape2") && !Find("Etape1"));
		GameObject animal = Find("AnimalGaucheMouton");
		// Dropping the sheep on the gift is expected to move it into the left pen, retag it
		// EnclosGauche and hide the gift. After 0.2 more the tutorial is expected to end in
		// SceneHistoire with Tuto 1 and Mode Fun.
		DragTo("AnimalGaucheMouton", Find("Cadeau").transform.position);
		Host.Step();
		Assert.Equal(("EnclosGauche", true, false), (animal.tag, Find("DropEnclosGauche").collider.bounds.Contains(animal.transform.position), Find("Cadeau").renderer.enabled));
		Host.Run(0.2f);
		Assert.Equal(("SceneHistoire", 1, "Fun"), (Loaded, Int("Tuto"), Str("Mode")));
	}

	[Fact]
	public void WrongPenRestartsTheStepFromNothingAndButtonsMoveOnOrEnd()
	{
		Empty("SceneHistoire");
		Open("Didacticiel", Tutorial);
		Vector3 start = Find("AnimalDroitVache").transform.position;
		// A drop outside both pens is expected to send the animal back to where it started.
		DragTo("AnimalDroitVache", new Vector3(3, 3, 0));
		Assert.Equal(start, Find("AnimalDroitVache").transform.position);
		DragTo("AnimalDroitVache", PenRight);
		GameObject wrong = Find("AnimalGaucheVache");
		// The left cow dropped in the right pen is expected to explode. After 2.1 it is destroyed,
		// the scene stays the tutorial, and the step is rebuilt, so a new animal of that name can
		// be penned.
		DragTo("AnimalGaucheVache", PenRight);
		Assert.True(wrong.GetComponent<Animator>().GetBool("Explose"));
		Host.Run(2.1f);
		// A destroyed Unity object converts to false.
		Assert.Equal((false, "Didacticiel"), ((bool)wrong, Loaded));
		DragTo("AnimalGaucheVache", PenLeft);
		Assert.NotNull(Find("Etape1"));
		// Suivant is expected to skip to the second step, and Fin to end the tutorial as a
		// finished one.
		Tap(Find("Suivant"));
		Assert.True(Find("Etape2") && !Find("Etape1"));
		Tap(Find("Fin"));
		Assert.Equal(("SceneHistoire", 1), (Loaded, Int("Tuto")));
	}

	[Fact]
	public void TntExplodesTouchedAnimalsAndRestartsItsStep()
	{
		Open("Didacticiel", () =>
		{
			// The TNT is scaled by 2 so its trigger reaches the animal 0.8 away. Its parent "3" is
			// the step that gets replaced.
			GameObject tnt = Child(Make("3"), "TNT", typeof(Animator), typeof(AudioSource), typeof(SphereCollider), typeof(TNTDidacticiel));
			tnt.transform.localScale = new Vector3(2, 2, 2);
			tnt.collider.isTrigger = true;
			tnt.GetComponent<TNTDidacticiel>().PrefabDidacticiel3 = Level.Prefab("Etape3");
			GameObject animal = Level.Make("AnimalDroitVache", new Vector3(0.8f, 0, 0), typeof(SpriteRenderer), typeof(Rigidbody), typeof(SphereCollider), typeof(ControlAnimalDidacticiel));
			animal.tag = "HorsEnclos";
			animal.GetComponent<ControlAnimalDidacticiel>().PrefabScoreAnimalMoinDix = Level.Prefab("-10");
		});
		// The old step is held before the frame, so the check afterwards can tell it apart from
		// the new "3".
		GameObject old = Find("3"), animal = Find("AnimalDroitVache");
		Host.Step();
		// After one frame the TNT is expected to explode at scale 1, and the animal to lose its
		// collider, move to the DessusEnclos layer, be marked for removal and spawn a -10 popup.
		Assert.Equal((true, Vector3.one, false, "DessusEnclos"), (Get<Animator>("TNT").GetBool("Explosion"), Find("TNT").transform.localScale, animal.collider.enabled, animal.renderer.sortingLayerName));
		Assert.True(animal.GetComponent<ControlAnimalDidacticiel>().flagAdetruire && Find("-10(Clone)"));
		Host.Run(1);
		// After one more second the old step and the popup are expected gone and a new "3" in
		// place.
		Assert.True(!old && Find("3") && !Find("-10(Clone)"));
	}

	// ---- 39. Ads; 40. Social links ----

	static void ShowAdAfter(float seconds) { Host.Step(seconds); Get<ControlePubUnityAds>("UnityAdsPub").StartPub(); }

	[Fact]
	public void AdsStartOnceAndFirstVideoWaitsItsInterval()
	{
		Empty("World1Vache");
		Open("Accueil", () => Make("UnityAdsPub").AddComponent<ControlePubUnityAds>());
		Assert.True(Advertisement.isInitialized && Advertisement.allowPrecache);
		Load("World1Vache");
		// 60 is too early for any ad. By 960 in all, the video zone is expected to show.
		ShowAdAfter(60);
		Assert.Empty(Advertisement.shownZones);
		ShowAdAfter(900);
		Assert.Equal(new[] { "defaultVideoAndPictureZone" }, Advertisement.shownZones);
	}

	[Fact]
	public void PictureShowsAfterItsIntervalAndVideoWinsWhenBothDue()
	{
		Open("Accueil", () => Make("UnityAdsPub").AddComponent<ControlePubUnityAds>());
		// Five calls, after 301, 0, 600, 0 and 0 more, are expected to give three shows: picture,
		// video, picture. The zero waits show that a call with no time passed does not always show
		// something.
		foreach (float wait in new float[] { 301, 0, 600, 0, 0 }) ShowAdAfter(wait);
		Assert.Equal(new[] { "pictureZone", "defaultVideoAndPictureZone", "pictureZone" }, Advertisement.shownZones);
	}

	[Fact]
	public void SocialButtonsOpenTheirPages()
	{
		Open("Accueil", () =>
		{
			MakeCamera();
			Button<BoutonFbTwit>("Facebook", -3).IsFaceBook = true;
			Button<BoutonFbTwit>("Twitter", 0).IsTwitter = true;
			Button<BoutonFbTwit>("Aucun", 3);
		});
		// Aucun has neither flag and is expected to open nothing. The opened links follow the tap
		// order.
		foreach (string name in new[] { "Twitter", "Aucun", "Facebook" }) Tap(Find(name));
		Assert.Collection(Application.openedURLs, u => Assert.Contains("twitter.com", u), u => Assert.Contains("facebook.com", u));
	}

	// ---- 41. Visual effects ----

	[Fact]
	public void EffectsFadeSwellSpinSortDesaturateAndZoom()
	{
		// Warrior mode is what DesaturationWarrior is expected to react to, greying the background
		// to 0.7.
		PlayerPrefs.SetString("Mode", "Warrior");
		Open("World1Vache", () =>
		{
			MakeCamera();
			Button<Zoom>("Bouton", 0).VitesseZoom = 25;
			Make("Fondu", typeof(SpriteRenderer), typeof(Fondu));
			Make("Combo", typeof(SpriteRenderer), typeof(ComboZoom));
			Make("Texte", typeof(GUIText), typeof(FonduText)).guiText.color = Color.red;
			Make("Score", typeof(GUIText), typeof(FonduCurrentScore)).guiText.color = Color.red;
			Make("Soleil", typeof(Rotation)).GetComponent<Rotation>().VitesseRotation = 2;
			Make("Etoiles", typeof(ParticleSystem), typeof(Renderer), typeof(particles)).GetComponent<particles>().LayerOrder = 5;
			Make("ScoreMesh", typeof(MeshRenderer), typeof(PositionScore));
			Make("Fond", typeof(SpriteRenderer), typeof(DesaturationWarrior));
		});
		// At start, FonduText keeps the red and zeroes alpha, while FonduCurrentScore is expected
		// to reset to white with alpha 0.
		Assert.Equal((new Color(1, 0, 0, 0), new Color(1, 1, 1, 0)), (Find("Texte").guiText.color, Find("Score").guiText.color));
		Host.Run(0.4f);
		Assert.InRange(Find("Combo").transform.localScale.x, 3f, 3.5f);
		Host.Run(0.1f);
		Assert.InRange(Sprite("Fondu").color.a, 0.4f, 0.6f);
		Assert.True(Find("Combo").transform.localScale.x < 3 && Sprite("Combo").color.a < 0.5f);
		// The expected angle is 2 degrees for each of 31 frames.
		Assert.Equal(2f * 31, Find("Soleil").transform.eulerAngles.z, 2);
		Assert.Equal(("Score", 5, "Score"), (Find("Etoiles").renderer.sortingLayerName, Find("Etoiles").renderer.sortingOrder, Find("ScoreMesh").renderer.sortingLayerName));
		Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 1), Sprite("Fond").color);
		Host.Run(2.5f);
		// Fondu and Combo are expected to destroy themselves, and the text to keep its red while
		// it fades in.
		Assert.Equal((null, null, 1f, 0f), (Find("Fondu"), Find("Combo"), Find("Texte").guiText.color.r, Find("Texte").guiText.color.g));
		Assert.InRange(Find("Texte").guiText.color.a, 0.2f, 0.8f);
		Host.Run(2);
		Assert.True(Find("Texte").guiText.color.a >= 1 && Find("Score").guiText.color.a >= 1);
		Input.mousePosition = Level.Screen(Vector3.zero);
		// The mouse sits over the button at the origin. One touch is expected to grow it to 1.25
		// within 0.2, and no touch to bring it back to 1.
		foreach (int touches in new[] { 1, 0 })
		{
			Input.touchCount = touches;
			Host.Run(0.2f);
			Assert.Equal(touches == 1 ? 1.25f : 1f, Find("Bouton").transform.localScale.x);
		}
	}
}
