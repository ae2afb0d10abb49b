using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's host as the start command does, in a data folder of its own, and keeps what it prints and
/// the player log.
/// </summary>
public abstract class Session : IDisposable
{
    protected readonly string dataDir = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter log = new StringWriter();
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter stdout = Console.Out, stderr = Console.Error;
    protected Host host;

    protected Session()
    {
        Console.SetOut(output);
        Console.SetError(log);
    }

    protected void Start(float width = 1080, float height = 1920) => host = new Host(width, height, dataDir, output);

    protected string AppData => File.ReadAllText(Path.Combine(dataDir, "Data", "AppData.txt"));

    // Runs typed commands and returns what they printed.
    protected string Run(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (string line in lines) host.Execute(line);
        return output.ToString();
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
        Directory.Delete(dataDir, true);
    }
}
