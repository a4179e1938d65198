// The start. Unity would load the World1Vache scene and run it; here the host builds that level in
// code with the game's own classes, plays it through the engine's frames and mouse input, and prints
// what the game did.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.Reset();
		UnityEngine.Random.seed = 7;
		PlayerPrefs.SetString("Mode", "Fun");
		PlayerPrefs.SetInt("ValueMedailleBronzeFun1", 20);
		PlayerPrefs.SetInt("ValueMedailleArgentFun1", 100);
		PlayerPrefs.SetInt("ValueMedailleOrFun1", 200);
		Level.Register("World1Vache");
		Host.LoadScene("World1Vache");
		Host.Step();
		Console.WriteLine("In the pens at the start: " + GameObject.FindGameObjectsWithTag("EnclosGauche").Length + " left, "
			+ GameObject.FindGameObjectsWithTag("EnclosDroit").Length + " right");

		// Drags each loose animal into its own pen until a full pen clears and scores.
		int drops = 0;
		while (GameObject.Find("ScoreCurrent").guiText.text == "0" && Time.time < 60f)
		{
			GameObject animal = null;
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("HorsEnclos"))
				if (Mathf.Abs(go.transform.position.y) < 4f) animal = go;
			if (animal == null) { Host.Step(); continue; }
			string pen = animal.name.StartsWith("AnimalGauche") ? "DropEnclosGauche" : "DropEnclosDroit";
			Level.Drag(animal.transform.position, GameObject.Find(pen).transform.position);
			drops++;
			Console.WriteLine("t = " + Time.time.ToString("F1") + " s: dropped " + animal.name + " in " + pen + " (tag " + animal.tag + ")");
			Host.Run(0.5f);
		}
		Console.WriteLine("After " + drops + " drops a pen was full and cleared: score " + GameObject.Find("ScoreCurrent").guiText.text
			+ ", combo points " + PlayerPrefs.GetInt("ScoreCombo"));

		AnimeFinMonde end = GameObject.Find("ManagerAnimation").GetComponent<AnimeFinMonde>();
		while (!end.flagstop) Host.Step();
		Console.WriteLine("An animal left outside exploded: the level stops at t = " + Time.time.ToString("F1") + " s, score " + end.totalScoreLevel);
		Host.Run(4f);
		MenuScore menu = MenuScore.instance;
		while (!menu.bScoreFini) Host.Step();
		Console.WriteLine("Score screen counted " + menu.ScoreTotal.guiText.text + ", bronze medal shown: " + menu.MedailleBronze.activeSelf);
		Console.WriteLine("Saved: ScoreWorld1VacheFun0 = " + PlayerPrefs.GetInt("ScoreWorld1VacheFun0")
			+ ", MedailleWorld1VacheFun0 = " + PlayerPrefs.GetInt("MedailleWorld1VacheFun0"));
		foreach (Exception e in Host.errors) Console.WriteLine("Script error: " + e.Message);
	}
}
