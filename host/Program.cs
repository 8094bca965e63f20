// The host: plays Unity's part. Builds the scene asked for, then runs frames and feeds input from a command
// script (a file, or standard input) and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using StandIn;

static class Program {
	static int Main(string[] args) {
		if (args.Length < 1) {
			Console.Error.WriteLine("usage: dotnet run --project host -- <Scene> [script]");
			return 2;
		}
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		using (TextReader script = args.Length > 1 ? new StreamReader(args[1]) : Console.In)
			Runner.Run(args[0], script, Console.Out);
		return 0;
	}
}
