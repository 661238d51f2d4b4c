using System;
using System.Linq;

// Starts the scene and reads one command a line; see README.md for the commands.
var host = new Host(Console.Out, args.Contains("--demo"), args.Contains("--normal"));
string line;
while ((line = Console.ReadLine()) != null)
    host.Run(line);
