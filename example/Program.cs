using System;

/// <summary>
/// The start: loads the scene that the command line names (the first by default) and reads the host's
/// commands from standard input. See README.md.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		Host.Start(args.Length > 0 ? args[0] : Scenes.names[0]);
		string line;
		while ((line = Console.ReadLine()) != null)
			Host.Run(line);
	}
}
