// The start: dotnet run --project example -- WIDTH HEIGHT [DATA_DIR], then typed commands (see README.md).
using System;
using System.IO;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- WIDTH HEIGHT [DATA_DIR]");
    return 1;
}
string dataDir = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "Game");
Host host = new Host(float.Parse(args[0]), float.Parse(args[1]), dataDir, Console.Out);
string line;
while ((line = Console.ReadLine()) != null && host.Execute(line))
{
}
return 0;
