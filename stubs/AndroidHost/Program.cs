// Stand-in for the phone: starts the app and reads the user's commands from standard input.
using System;
using AndroidHost;

Console.WriteLine(Phone.Start(null));
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
	Console.WriteLine(Phone.Do(line));
