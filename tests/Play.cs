using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// There is one engine state per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins a new run of the example, and drives it as a player does: keys, clicks and
/// frames. It reads the scene, and never places objects or sets fields.
/// </summary>
public abstract class Play
{
    protected Play() => NewRun(3);

    /// <summary>A new start of the program with no saved scores, its random numbers from this seed.</summary>
    protected static void NewRun(int seed)
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        Example.Boot();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Example.Run(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected static bool Shown(string image) => Find(image).GetComponent<Image>().enabled;

    protected static Player Player => Find("Player").GetComponent<Player>();

    protected static float Y => Find("Player").transform.position.y;

    protected static T[] All<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>();

    /// <summary>Plays frames until the condition holds, pressing Space whenever the player is below the aim.</summary>
    protected static void Steer(Func<float> aim, int frames = 60 * 60, Func<bool> until = null)
    {
        for (int i = 0; i < frames && !(until?.Invoke() ?? false); i++)
            Do(Y < aim() && (Player.velocity.y < 1 || Y < aim() - .3f) ? "space" : "wait 1");
    }

    /// <summary>
    /// Just below the middle of the gap of the nearest wells the player hasn't passed (the flipped,
    /// upper well 1.5 above it, the lower one 1.5 below), moved towards a reward ahead as far as the
    /// gap allows; 0 with neither.
    /// </summary>
    protected static float Aim()
    {
        Transform well = All<WellController>().Select(w => w.transform)
            .Where(t => t.position.x > -1.35f).OrderBy(t => t.position.x).FirstOrDefault();
        Transform reward = All<Reward>().Where(r => r.GetComponent<Collider2D>().enabled)
            .Select(r => r.transform).Where(t => t.position.x > -1.2f).OrderBy(t => t.position.x).FirstOrDefault();
        float aim = reward == null ? 0 : reward.position.y - .1f;
        if (well == null) return aim;
        float gap = well.position.y + (well.rotation.x != 0 ? -1.5f : 1.5f) - .1f;
        return reward == null ? gap : Math.Clamp(aim, gap - .1f, gap + .15f);
    }

    /// <summary>Leaves out scene objects that the test's job doesn't use; they go at the end of the next frame.</summary>
    protected static void LeaveOut(params string[] names)
    {
        foreach (string name in names) UnityEngine.Object.Destroy(Find(name));
        Do("wait 1");
    }
}
