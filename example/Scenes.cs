// The example's scenes: each is built in code when it loads, with only the objects, components and
// inspector values the scripts use.
using System;
using UnityEngine;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>Set for the opponent-recording run that makes the shipped opponent files.</summary>
		public static bool recordOpponent;

		/// <summary>Bikes in the game: BikeSelection's models, GameManager's prefabs, the replay vehicles.</summary>
		public const int BIKES = 4;

		public static void Build(string name)
		{
			if (name == "FirstScene") FirstScene();
			else if (name == "AreaScene") AreaScene();
			else if (name == "BikeSelection") BikeSelection();
			else if (name == "HelpScene") HelpScene();
			else if (name == "MPEssentials") MPEssentials();
			else if (name == "Endless") Endless();
			else if (name.StartsWith("level") || name.StartsWith("MP_Level_")) Level(name);
			else Console.WriteLine("(no scene " + name + ")");
		}

		/// <summary>The billing plug-in's product list: product 1 removes the ads, product n >= 2 unlocks bike n.</summary>
		public static void FillProducts()
		{
			UltimateMobileSettings.Instance.InAppProducts.Clear();
			UltimateMobileSettings.Instance.InAppProducts.Add(new UM_InAppProduct { id = "remove_ads" });
			for (int bike = 2; bike <= BIKES; bike++) UltimateMobileSettings.Instance.InAppProducts.Add(new UM_InAppProduct { id = "bike_" + bike });
		}
	}
}
