// The engine host's part, not game code: one typed command a line on standard input.
using System;

public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null && Host.Execute(line)) {
		}
	}
}
