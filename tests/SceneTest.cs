using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's scene is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the scene as the program does, with no saved prefs, and keeps what it prints.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        File.Delete("PlayerPrefs.txt");
        Advertisement.ready = true;
        SystemInfo.supportsGyroscope = false;
        Screen.width = 1080;
        VoidAR.GetInstance().tracking = false;
        System.Console.SetOut(output);
    }

    protected static void Start(int animal = 0)
    {
        PlayerPrefs.SetInt("currAnimal", animal);
        Host.Start();
        Run("wait 1");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    // A drag to the right whose dragAmount ends at distance (77 at most).
    protected static void Drag(float distance)
    {
        Run("up", "down 500 500", $"move {500 + distance / 2} 500", $"move {500 + distance / 2} 500");
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static GameObject Player
    {
        get { return GameObject.FindWithTag("Player"); }
    }

    protected static PlayerChange Change
    {
        get { return Find<PlayerChange>("Panel_Top"); }
    }

    protected static int Players
    {
        get { return Engine.objects.Count(o => o.tag == "Player" && o.activeInHierarchy); }
    }
}
