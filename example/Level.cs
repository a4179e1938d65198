// Builds a level scene in code, as the level's scene would hold it: the main camera, the walls, the
// two gates with their spawn points, the two pens with their walls and drop zones, SpawnManager with
// its two animal prefabs, ManagerAnimation with AnimeFinMonde, the score text, the pause button and
// its zone, the four combo objects and the score screen prefab. The example and the tests use it.
using UnityEngine;

public static class Level
{
	public static GameObject AnimalDroit, AnimalGauche, PlusDix, PlusCinquante, MoinsDix, Fumee, ScoreScreen, EndGamePrefab;

	/// <summary>Registers the builder under a world's scene name (World1Vache ... World8Ciel).</summary>
	public static void Register(string world) { Host.RegisterScene(world, Build); }

	public static GameObject Make(string name, Vector3 position, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach (System.Type type in components) go.AddComponent(type);
		return go;
	}

	public static GameObject Wall(string name, float x, float y, float width, float height)
	{
		GameObject go = Make(name, new Vector3(x, y, 0));
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		box.isTrigger = true;
		return go;
	}

	public static GameObject Prefab(string name, params System.Type[] components)
	{
		GameObject go = Host.MakePrefab(new GameObject(name));
		foreach (System.Type type in components) go.AddComponent(type);
		return go;
	}

	static GameObject Child(GameObject parent, string name, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		foreach (System.Type type in components) go.AddComponent(type);
		return go;
	}

	static GameObject Animal(string name)
	{
		GameObject go = Prefab(name, typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(Rigidbody));
		go.AddComponent<SphereCollider>().radius = 0.7f;
		go.collider.isTrigger = true;
		go.rigidbody.isKinematic = true;
		go.audio.playOnAwake = false;
		ControlAnimal control = go.AddComponent<ControlAnimal>();
		control.IsMoving = true;
		control.TimeDepartClignotement = 15;
		control.TimeDepartExplosion = 20;
		control.PrefabScoreAnimalPlusDix = PlusDix;
		control.PrefabScoreAnimalMoinDix = MoinsDix;
		control.PrefabGlacon = Prefab("Glacon");
		control.PrefabDisparitionMalade = Prefab("DisparitionMalade");
		go.AddComponent<BruitageAnimal>().ListAudio = new[] { new AudioClip("Cri", 1f) };
		go.AddComponent<MouseDrag>().PrefabFumeeDisparition = Fumee;
		return go;
	}

	static GameObject ScorePrefab(string name)
	{
		GameObject go = Prefab(name, typeof(SpriteRenderer), typeof(ScoreAnimal));
		go.GetComponent<SpriteRenderer>().enabled = false;
		return go;
	}

	/// <summary>The score screen: MenuScore counts the level's score, EndScore skips to the end.</summary>
	static GameObject MenuScorePrefab()
	{
		GameObject screen = Prefab("MenuScore", typeof(AudioSource), typeof(ParticleSystem));
		screen.audio.playOnAwake = false;
		MenuScore menu = screen.AddComponent<MenuScore>();
		menu.ScoreTotal = Child(screen, "ScoreTotal", typeof(GUIText));
		menu.ScoreTotal.guiText.color = Color.yellow;
		menu.SpriteCombo = Child(screen, "SpriteCombo", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		menu.HiScore = Child(screen, "HiScore", typeof(AudioSource));
		menu.MedailleBronze = Child(screen, "MedailleBronze");
		menu.MedailleArgent = Child(screen, "MedailleArgent");
		menu.MedailleOr = Child(screen, "MedailleOr");
		menu.BruitageMedaille = menu.MedailleOr.AddComponent<AudioSource>();
		menu.GoUnlocked = Child(screen, "GoUnlocked");
		menu.TempMedaille = 0.5f;
		GameObject restart = Child(screen, "BoutonFindePartie_1", typeof(BoxCollider), typeof(ActiveButton), typeof(RestartLevel));
		GameObject next = Child(screen, "BoutonFindePartie_2", typeof(BoxCollider), typeof(ActiveButton), typeof(NextLevel));
		GameObject home = Child(screen, "BoutonFindePartie_3", typeof(BoxCollider), typeof(ActiveButton), typeof(EndGame));
		menu.BoutonsMenuScore = new ActiveButton[] { restart.GetComponent<ActiveButton>(), next.GetComponent<ActiveButton>(), home.GetComponent<ActiveButton>() };
		Child(screen, "EndScore", typeof(BoxCollider), typeof(EndScore));
		Child(screen, "WorldScoreGlobal", typeof(TextMesh), typeof(WorldScoreGlobal));
		EndGamePrefab = Prefab("PrefabEndGame");
		menu.PrefabEndGame = EndGamePrefab;
		return screen;
	}

	public static void Build()
	{
		GameObject cam = Make("Main Camera", new Vector3(0, 0, -10), typeof(Camera));
		cam.tag = "MainCamera";

		// The field's walls, its gates at the top and bottom with their boxes and spawn points.
		Wall("MurHaut", 0, 5, 17, 0.4f);
		Wall("MurBas", 0, -5, 17, 0.4f);
		Wall("MurGauche", -8.3f, 0, 0.4f, 10);
		Wall("MurDroit", 8.3f, 0, 0.4f, 10);
		Wall("PorteHaut", 0, 5, 2, 0.4f);
		Wall("PorteBas", 0, -5, 2, 0.4f);
		Make("SpawnDroit", new Vector3(0, 6, 0));
		Make("SpawnGauche", new Vector3(0, -6, 0)).transform.localEulerAngles = new Vector3(0, 0, 180);

		// The two pens: an inner wall toward the field, a top and bottom wall, and a drop zone.
		Wall("MurEnclosGauche", -4.5f, 0, 0.4f, 4);
		Wall("MurEnclosHaut", -6.4f, 2, 3.8f, 0.4f);
		Wall("MurEnclosBas", -6.4f, -2, 3.8f, 0.4f);
		Wall("DropEnclosGauche", -6.4f, 0, 3.6f, 3.6f);
		Wall("MurEnclosDroit", 4.5f, 0, 0.4f, 4);
		Wall("MurEnclosHaut", 6.4f, 2, 3.8f, 0.4f);
		Wall("MurEnclosBas", 6.4f, -2, 3.8f, 0.4f);
		Wall("DropEnclosDroit", 6.4f, 0, 3.6f, 3.6f);

		// The score text, the pause button and the zone over it where no animal is dragged.
		Make("ScoreCurrent", new Vector3(-6.4f, 4.4f, 0), typeof(GUIText)).guiText.text = "0";
		Make("BoutonPause", new Vector3(7.5f, 4.3f, 0), typeof(BoxCollider), typeof(AnimationPause));
		Make("ColPause", new Vector3(7.5f, 4.3f, 0), typeof(SpriteRenderer));
		for (int i = 1; i <= 4; i++)
		{
			GameObject combo = Make("Combo" + i, Vector3.zero);
			GameObject sprite = Child(combo, "Sprite", typeof(SpriteRenderer), typeof(ComboZoom));
			sprite.GetComponent<SpriteRenderer>().enabled = false;
			sprite.GetComponent<ComboZoom>().enabled = false;
		}

		PlusDix = ScorePrefab("+10");
		PlusCinquante = ScorePrefab("+50");
		MoinsDix = ScorePrefab("-10");
		Fumee = Prefab("FumeeDisparition");
		ScoreScreen = MenuScorePrefab();

		GameObject manager = Make("ManagerAnimation", Vector3.zero, typeof(AudioSource));
		manager.audio.playOnAwake = false;
		AnimeFinMonde fin = manager.AddComponent<AnimeFinMonde>();
		fin.enabled = false;
		fin.PrefabMenuScore = ScoreScreen;

		AnimalDroit = Animal("AnimalDroit");
		AnimalGauche = Animal("AnimalGauche");
		SpawnManager spawner = Make("SpawnManager", Vector3.zero).AddComponent<SpawnManager>();
		spawner.AnimalDroit = AnimalDroit;
		spawner.AnimalGauche = AnimalGauche;
		spawner.TailleTableaux = 2;
		spawner.TempDebit[1] = 30; spawner.NbrDebit[0] = 1; spawner.NbrDebit[1] = 2;
		spawner.TempAvantDelai[1] = 30; spawner.TempDelai[0] = 2; spawner.TempDelai[1] = 1.5f;
	}

	/// <summary>Where a world point falls on the screen, for the mouse.</summary>
	public static Vector3 Screen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	/// <summary>Presses on a point, drags to another and lets go, one frame each.</summary>
	public static void Drag(Vector3 from, Vector3 to)
	{
		Input.mousePosition = Screen(from);
		Input.SetMouseButton(true);
		Host.Step();
		Input.mousePosition = Screen(to);
		Host.Step();
		Input.SetMouseButton(false);
		Host.Step();
	}
}
