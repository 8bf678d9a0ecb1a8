/*
 * Tests of the Game scene. Each one starts from a fresh run with seed 3, set up by the base class.
 * It drives the run with keys and frames through Do and Steer, then reads the outcome from the
 * player's height, velocity and death flag, the wells, the texts, PlayerPrefs and the scene name.
 * The arithmetic in the assertions treats one frame as 1/60 s, except where captureFramerate is
 * changed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Flight, death, restart, wells and score.</summary>
public class GameTests : Play
{
    [Fact]
    public void SpaceLiftsThePlayerAndTheImageTiltsWithTheFlight()
    {
        // In the Start scene, space loads the Game scene. Ten frames of falling then leave the
        // player below 0.
        Do("space", "wait 10");
        Transform image = Find("PlayerImage").transform;
        // This is the quaternion's z component, not an angle. The test only checks whether it
        // rises or falls.
        float y = Y, tilt = image.rotation.z;
        Assert.True(y < 0);

        // gravity -2 * 0.25 / 0.25^2 = -8, jump speed 8 * 0.25 = 2
        Do("space");
        // The space command itself plays one frame of gravity after the jump: 2 - 8/60 ≈ 1.8667,
        // checked to 4 decimal places.
        Assert.Equal(2 - 8 / 60f, Player.velocity.y, 4);
        Do("wait 5");
        Assert.True(Y > y);
        Assert.True(image.rotation.z > tilt);

        tilt = image.rotation.z;
        // If gravity stays at -8, then 26 frames after the jump the speed is about 2 - 26 × 8/60 ≈
        // -1.47, so the player is falling and the tilt turns back.
        Do("wait 20");
        Assert.True(Player.velocity.y < 0);
        Assert.True(image.rotation.z < tilt);
    }

    [Fact]
    public void LeftAloneThePlayerFallsToTheGroundAndDies()
    {
        // Sixty frames without a jump are enough to reach the ground and die.
        Do("space", "wait 60");
        Assert.True(Player.IsDeath);
        AssertOnTheGroundWithTimeStopped();
    }

    /// <summary>
    /// Shared check for the end state after any death: resting on the ground, the Restart button
    /// present and time stopped.
    /// </summary>
    static void AssertOnTheGroundWithTimeStopped()
    {
        // On the Ground's top at -1.7, skinWidth short, lifted by the one bounce.
        Assert.InRange(Y, -1.6f, -1.55f);
        Assert.NotNull(Find("Restart"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void AWellKillsThePlayerWhoThenFallsThroughToTheGround()
    {
        Do("space");
        // Aiming 0.55 above the gap sends the player into the upper well.
        Steer(() => Aim() + .55f, until: () => Player.IsDeath);
        Assert.True(Y > -1.2f);
        // GameObject.Find skips inactive objects, so a null here means the Restart button is
        // absent or hidden while the player is still in the air.
        Assert.Null(Find("Restart"));

        // The wells are captured now, so their layers can still be read after the 120 frames of
        // falling.
        WellController[] wells = All<WellController>();
        float spin = Find("PlayerImage").transform.rotation.z;
        Do("wait 2");
        Assert.NotEqual(spin, Find("PlayerImage").transform.rotation.z);
        Do("wait 120");
        Assert.All(wells, w => Assert.Equal(0, w.gameObject.layer));
        AssertOnTheGroundWithTimeStopped();
    }

    [Fact]
    public void FlyingUpTo166Kills()
    {
        Do("space");
        // Holding the aim at 2 makes the player climb until the ceiling kills it.
        Steer(() => 2, until: () => Player.IsDeath);
        Assert.True(Y >= 1.66f);
    }

    [Fact]
    public void AfterDeathRestartOrRBringsTheStartSceneBack()
    {
        // Pressing r while the player is alive leaves the Game scene loaded.
        Do("space", "wait 5", "r", "wait 1");
        Assert.Equal("Game", Engine.Scene);
        Do("wait 60", "click Restart");
        Assert.Equal("Start", Engine.Scene);

        // After a death, r goes back to Start just as the button does.
        Do("space", "wait 60", "r");
        Assert.Equal("Start", Engine.Scene);
    }

    [Fact]
    public void PairsOfWellsComeAtXThreeDriftLeftAndGoAfterNineSeconds()
    {
        Do("space", "wait 1");
        WellController[] first = All<WellController>();
        float born = Time.time;
        Vector3 top = first[0].transform.position, bottom = first[1].transform.position;
        Assert.Equal(2, first.Length);
        Assert.Equal(3, top.x, 3);
        Assert.Equal(3, bottom.x, 3);
        // 1.5 above and below the centre, 2.2 high: a gap of 0.8
        Assert.Equal(3, top.y - bottom.y, 3);
        // The height of the gap comes from the random seed. Only its range is fixed.
        Assert.InRange((top.y + bottom.y) / 2, -.7f, .7f);

        // Sixty frames move the pair from 3 to about 2.3, which is 0.7 units a second.
        Steer(Aim, 60);
        Assert.InRange(first[0].transform.position.x, 2.29f, 2.31f);
        // The next pair appears when the first is near 1.88, about (3 - 1.88) / 0.7 ≈ 1.6 s after
        // it was made.
        Steer(Aim, until: () => All<WellController>().Length > 2);
        Assert.InRange(first[0].transform.position.x, 1.87f, 1.9f);

        // Object's equality makes a destroyed well compare equal to null.
        Steer(Aim, until: () => first[0] == null);
        Assert.True(first[1] == null);
        Assert.InRange(Time.time - born, 8.99f, 9.04f);
        Assert.False(Player.IsDeath);
    }

    [Fact]
    public void EachPassedPairScoresOnceAndDeathKeepsTheBest()
    {
        Do("space");
        // The score text changes once the first pair is passed. Sixty more frames must not raise
        // it a second time.
        Steer(Aim, until: () => TextOf("Score") != "分数:0");
        Steer(Aim, 60);
        Assert.Equal("分数:1", TextOf("Score"));
        Steer(() => 2, until: () => Player.IsDeath);
        Do("wait 1");
        // The score of the finished game is saved under currentScore.
        Assert.Equal(1, PlayerPrefs.GetInt("currentScore"));

        PlayerPrefs.SetInt("currentScore", 5);
        // The game boots again without clearing PlayerPrefs, so the saved 5 remains.
        Example.Boot();
        // A faster machine: a pair still scores once.
        Time.captureFramerate = 144;
        Do("space");
        Steer(Aim, until: () => TextOf("Score") != "分数:0");
        // At 144 frames a second, this steers for one second.
        Steer(Aim, 144);
        Assert.Equal("分数:1", TextOf("Score"));
        Steer(() => 2, until: () => Player.IsDeath);
        Do("wait 1", "r", "wait 1");
        // The last score goes to "score", while the best score, 5, stays in currentScore and is
        // shown in Start.
        Assert.Equal(1, PlayerPrefs.GetInt("score"));
        Assert.Equal("Best Score:5", TextOf("StartScore"));
        Do("space", "wait 1");
        Assert.Equal("分数:0", TextOf("Score"));
    }
}
