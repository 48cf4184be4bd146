// The start: builds the scene Unity would load and takes typed commands on standard input.
using System;

Commands.Start();
for (string line; (line = Console.ReadLine()) != null;)
	Commands.Run(line);
