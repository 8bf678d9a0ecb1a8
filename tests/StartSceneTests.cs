/*
 * Tests of the Start scene: the best-score text, starting the game by key or button, the music
 * toggle that persists across scenes, and quitting. Each test runs on a fresh seed-3 run with
 * PlayerPrefs emptied.
 */
using UnityEngine;
using Xunit;

/// <summary>The Start scene.</summary>
public class StartSceneTests : Play
{
    [Fact]
    public void StartScoreShowsTheSavedBestScoreOrZero()
    {
        // NewRun cleared PlayerPrefs, so the best score reads 0.
        Do("wait 1");
        Assert.Equal("Best Score:0", TextOf("StartScore"));

        PlayerPrefs.SetInt("currentScore", 7);
        // The game boots again without clearing PlayerPrefs, so the saved 7 is shown.
        Example.Boot();
        Do("wait 1");
        Assert.Equal("Best Score:7", TextOf("StartScore"));
    }

    [Fact]
    public void SpaceOrTheStartButtonLoadsTheGameAtFullSpeed()
    {
        AudioSource click = Find("StartButton").GetComponent<AudioSource>();
        Do("space");
        Assert.True(click.isPlaying);
        Assert.Equal("Game", Engine.Scene);

        Do("wait 60", "click Restart");
        Assert.Equal("Start", Engine.Scene);
        // Restarting from a dead game leaves time stopped in Start. The Start button must set
        // timeScale back to 1.
        Assert.Equal(0, Time.timeScale);
        Do("click StartButton");
        Assert.Equal("Game", Engine.Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MusicButtonTogglesOneMusicThatOutlivesTheScenes()
    {
        Do("click MusicButton");
        GameObject music = Find("Music");
        Assert.True(music.GetComponent<AudioSource>().isPlaying);

        Do("space", "wait 60", "click Restart", "wait 1");
        // After Start reloads, exactly one BGMusic exists, and it is the same object as before.
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType<BGMusic>()).gameObject);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Do("click MusicButton");
        Assert.False(music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EscButtonQuits()
    {
        bool quit = false;
        // The handler is attached before the click, so the quit event is caught.
        Application.quitting += () => quit = true;
        Do("click EscButton");
        Assert.True(quit);
    }
}
