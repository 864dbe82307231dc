// The example's start: plays the game as Unity would. FirstScene loads and frames run; each typed
// line on standard input is the player's next action (see Host.Run).
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.recordOpponent = Array.IndexOf(args, "--record-opponent") >= 0;
			Host.Install();
			Host.Start();
			Engine.Seconds(1f);
			Host.Report();
			string line;
			while ((line = Console.ReadLine()) != null && Host.Run(line)) { }
			string replays = "/Ak_Replays/ReplaysContainer/AllReplays";
			if (Scenes.recordOpponent && Directory.Exists(Application.streamingAssetsPath + replays))
			{
				Directory.CreateDirectory(Host.ShippedStreamingAssets + replays);
				foreach (string file in Directory.GetFiles(Application.streamingAssetsPath + replays, "Level_*.ghost"))
					File.Copy(file, Host.ShippedStreamingAssets + replays + "/" + Path.GetFileName(file), true);
			}
			if (Engine.Errors.Count > 0)
			{
				Console.WriteLine(Engine.Errors.Count + " script error(s)");
				return 1;
			}
			return 0;
		}
	}
}
