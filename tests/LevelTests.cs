using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void SpawningFillsThePensThenSendsAnimalsThroughTheGates()
	{
		LoadLevel();
		int penned = GameObject.FindGameObjectsWithTag("EnclosGauche").Length + GameObject.FindGameObjectsWithTag("EnclosDroit").Length;
		Assert.InRange(penned, 4, 5);
		Host.Run(2.5f);
		GameObject[] loose = GameObject.FindGameObjectsWithTag("HorsEnclos");
		Assert.Single(loose);
		Assert.Matches("^Animal(Droit|Gauche)0$", loose[0].name);
		AssertNoScriptError();
	}
}
