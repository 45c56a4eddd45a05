// The start: boots the game with the engine stand-in and plays it from standard input.
//   dotnet run --project example -- [--save DIR] [--platform Android|IPhonePlayer] [--width W]
//       [--height H] [--dpi D]  < commands
// Without --save each run is a new game (the save goes to a temporary folder, removed at the end).
// Commands, one a line: tap NAME (taps the object of that name where a finger could), slide NAME
// VALUE (drags that slider to VALUE, 0 to 1, and lets go), wait N (runs N frames), show (prints
// the screen: labels, sprites, textures, sliders, what can be tapped, the playing sounds and the
// ad views), quit. Each tap or slide is followed by SETTLE frames. The game's Debug.Log is printed
// by the engine as it comes.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		const int SETTLE = 30;

		public static int Main(string[] args)
		{
			// A new game unless --save names a folder to keep the save in
			string saveDir = null;
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					switch (args[i])
					{
						case "--save": saveDir = Path.GetFullPath(args[++i]); break;
						case "--platform": Application.platform = Enum.Parse<RuntimePlatform>(args[++i]); break;
						case "--width": Screen.width = int.Parse(args[++i]); break;
						case "--height": Screen.height = int.Parse(args[++i]); break;
						case "--dpi": Screen.dpi = float.Parse(args[++i], CultureInfo.InvariantCulture); break;
						default: throw new ArgumentException("unknown flag " + args[i]);
					}
				}
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
			{
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine("usage: example [--save DIR] [--platform Android|IPhonePlayer] [--width W] [--height H] [--dpi D] < commands");
				return 2;
			}

			bool newGame = saveDir == null;
			if (newGame) saveDir = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N"));
			using (GameServer server = new GameServer())
			{
				Boot.Start(saveDir, server);
				Host.Step(SETTLE);
				string line;
				int frames;
				float value;
				while ((line = Console.ReadLine()) != null)
				{
					string[] word = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
					if (word.Length == 0 || word[0].StartsWith("#")) continue;
					Console.WriteLine("> " + line.Trim());
					if (word[0] == "quit") break;
					else if (word[0] == "show") Console.Write(Boot.Show());
					else if (word[0] == "wait" && word.Length == 2 && int.TryParse(word[1], out frames)) Host.Step(frames);
					else if (word[0] == "tap" && word.Length == 2)
					{
						if (!Boot.Tap(word[1])) Console.WriteLine("nothing to tap: " + word[1]);
						Host.Step(SETTLE);
					}
					else if (word[0] == "slide" && word.Length == 3 && float.TryParse(word[2], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					{
						if (!Boot.Slide(word[1], value)) Console.WriteLine("nothing to slide: " + word[1]);
						Host.Step(SETTLE);
					}
					else Console.WriteLine("commands: tap NAME, slide NAME VALUE, wait N, show, quit");
				}
			}
			if (newGame && Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
			return 0;
		}
	}
}
