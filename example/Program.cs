using System;

/// <summary>The start: the game in a console, one command a line from standard input.</summary>
public static class Program
{
	public static void Main()
	{
		Console.Write(Game.Start());
		Console.WriteLine(Game.Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			string output = Game.Run(line);
			if (output == null) break;
			Console.Write(output);
		}
	}
}
