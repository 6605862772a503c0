/*
 * Base class for the test classes. The first constructor call starts one game server on a free
 * loopback port and keeps it for every later test. Each constructor then resets the Engine,
 * registers the scenes, clears each public bool flag on Constants and restores episode 1. The
 * helpers advance the Engine in fixed frames of 1/30 second, so a wait, tap or key press always
 * runs whole frames. Since all of this state is static and shared, tests in the assembly run one
 * after another.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the stand-in engine anew with the example's scenes and the game server.
public abstract class GameTest
{
    /// <summary>
    /// Its address is kept in ServerConstants.URL, which tests may swap and must restore.
    /// </summary>
    static GameServer server;

    protected GameTest()
    {
        if (server == null)
        {
            ServerConstants.URL = "http://127.0.0.1:" + FreePort() + "/";
            server = new GameServer(ServerConstants.URL);
        }
        Engine.Reset();
        Scenes.Register();
        foreach (FieldInfo flag in typeof(Constants).GetFields().Where(f => f.FieldType == typeof(bool)))
            flag.SetValue(null, false);
        Constants.CURRENT_EPISODE = 1;
        Constants.reset();
    }

    /// <summary>
    /// Port 0 makes the OS choose an unused port. The port is freed again at once, so either a
    /// server or a URL with nothing listening can use it.
    /// </summary>
    protected static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    protected static void Wait(float seconds)
    {
        // Runs seconds * 30 frames, for example Wait(2.5f) runs 75 steps and Wait(1) runs 30.
        for (int i = 0; i < seconds * 30; i++)
            Engine.Step(1f / 30);
    }

    protected static void Tap(string target, string method, object value = null)
    {
        GameObject.Find(target).SendMessage(method, value);
        Engine.Step(1f / 30);
    }

    protected static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Step(1f / 30);
    }

    // A player past both tutorials.
    protected static void Veteran()
    {
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughMenuTutorial(true);
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughGamePlayTutorial(true);
        PreferenceManager.setGameTutorialShown();
    }

    protected static MainMenu Menu()
    {
        Engine.LoadScene("MainMenu");
        Wait(1);
        return Find<MainMenu>();
    }

    protected static void Mission(int level, int episode = 1)
    {
        // Level N uses scene MLevel(N-1), so level 1 loads MLevel0 and level 0 loads MLevel-1.
        LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(episode, level);
        Engine.LoadScene("MLevel" + (level - 1));
        Engine.Step(1f / 30);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static EnemyScript[] Enemies() =>
        Engine.Objects.Select(g => g.GetComponent<EnemyScript>()).Where(e => e != null).ToArray();

    /// <summary>
    /// Vector3 == allows a distance below 1e-5, so a screen still tweening toward positions[0] does
    /// not count as shown.
    /// </summary>
    protected static bool Shown(AnimateTweenUsingPositionArray screen) =>
        screen.gameObject.activeInHierarchy && screen.transform.localPosition == screen.positions[0];
}
