using System;
using System.IO;

namespace Example
{
	/// <summary>
	/// Starts the game as the phone would and plays it from commands, one a line, read from the file
	/// named on the command line or from standard input.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
			Player player = new Player(Console.Out);
			player.Boot();
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				if (!player.Execute(line)) break;
			}
		}
	}
}
