// The host: does the Unity player's part (see README). Starts at Title, or at the scene named on
// the command line, then runs one command a line from standard input until its end.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Title");
		string line;
		while ((line = Console.ReadLine()) != null) Host.Run(line);
		// Unity writes the saved keys when the player quits.
		PlayerPrefs.Save();
	}
}
