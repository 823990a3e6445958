// The start: what the Unity player does (scene list, frame loop) with typed lines standing in for screen and touch.
using System;

namespace Host
{
	static class Program
	{
		static void Main()
		{
			bool prompt = !Console.IsInputRedirected;
			Console.WriteLine(Driver.Help);
			Print(Driver.Start());
			while (true)
			{
				if (prompt) Console.Write("> ");
				string line = Console.ReadLine();
				if (line == null) break;
				string output = Driver.Run(line);
				if (output == null) break;
				Print(output);
			}
		}

		static void Print(string s)
		{
			if (s.Length > 0) Console.WriteLine(s);
		}
	}
}
