// Drives the player's scenes through the same typed commands and host interface the player uses.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PlayerTest : System.IDisposable
{
    protected PlayerTest()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "GameTests-" + System.Guid.NewGuid() + ".txt");
        Store.paid = false;
    }

    public void Dispose() => File.Delete(PlayerPrefs.FilePath);

    // Loads SCENE as `dotnet run --project examples/Player SCENE [PLATFORM]` does, then runs the commands.
    protected static void Start(string scene, string platform = null, params string[] commands)
    {
        Commands.Start(scene, platform);
        Run(commands);
    }

    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Commands.Run(c);
    }

    protected static GameObject Obj(string name) => Engine.FindAny(name);

    protected static T Get<T>(string name) where T : Component => Engine.FindAny(name).GetComponent<T>();

    protected static bool Logged(string text) => Engine.Log.Any(l => l.Contains(text));
}
