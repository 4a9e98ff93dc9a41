// The start: a console player that plays the engine's part. It starts in AgeSelector and reads typed commands.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Application.streamingAssetsPath = Path.GetFullPath("StreamingAssets");
			Application.persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".garbenor");
			// Unity's persistent folder always exists.
			Directory.CreateDirectory(Application.persistentDataPath);
			var host = new Host();
			Console.WriteLine("Player: type help for the commands.");
			host.Start("AgeSelector");
			string line;
			while (!host.Done && (line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				host.Execute(line);
			}
		}
	}
}
