/*
 * Covers the screens around the main guitar screen: paging through the tutorial, the background
 * chooser and its PlayerPrefs key, the escape key on several screens, and the menu panel and
 * fretboard slider. Scenes are driven with Open and Do, and in one case with direct key presses
 * stepped through SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ScreensTest : GameTest
{
    [Fact]
    public void TutorialPagesThroughItsPicturesAndEndsOnTheMainScreen()
    {
        Open("Tutorial");
        string first = Do("show");
        Assert.Contains("Picture: <1>", first);
        // On the first picture the Left button cannot be pressed.
        Assert.Contains("[Left] (not interactable)", first);
        Assert.Contains("Picture: <2>", Do("click Right", "show"));
        Assert.Contains("Picture: <1>", Do("click Left", "show"));
        // Picture 3 is the last one, so the next press of Right leaves the tutorial.
        Do("click Right", "click Right");
        Assert.Equal("Tutorial", Scene);
        Do("click Right");
        Assert.Equal("GuitarScene", Scene);

        Open("Tutorial");
        Do("click Back");
        Assert.Equal("GuitarScene", Scene);
        Open("Tutorial");
        // Escape on the tutorial quits the application.
        Assert.Contains("Application.Quit", Do("key escape"));
    }

    [Fact]
    public void AChosenBackgroundIsShownOnTheMainScreenAndRandomClearsTheChoice()
    {
        Open("GuitarScene");
        Do("click Backgrounds");
        Assert.Equal("BackgroundScene", Scene);
        string chooser = Do("show");
        Assert.Contains("Random: on", chooser);
        Assert.DoesNotContain("Border", chooser);
        // A fresh install stores -1 as the background choice, which goes with Random being on.
        Assert.Equal(-1, PlayerPrefs.GetInt(ApplicationGlobals.SELECTED_BACKGROUND));

        chooser = Do("click Background2", "show");
        Assert.Contains("Random: off", chooser);
        // The chosen background gets a border, and Random is switched off.
        Assert.Matches(@"\[Background2\]\s+Border: <border>", chooser);
        Do("click Back");
        Assert.Equal("GuitarScene", Scene);
        // The main screen then shows the chosen background.
        Assert.Contains("Background: <3>", Do("show"));

        Do("click Backgrounds", "toggle Random on");
        // Turning Random on stores -1 again.
        Assert.Equal(-1, PlayerPrefs.GetInt(ApplicationGlobals.SELECTED_BACKGROUND));
    }

    [Fact]
    public void BackKeyQuitsTheMainScreenAndReturnsThereFromASongOrAMenu()
    {
        Open("GuitarScene");
        Assert.Contains("Application.Quit", Do("key escape"));

        Open("PlaySongsMenu");
        Do("key escape");
        Assert.Equal("GuitarScene", Scene);

        // A back key still held when the main screen opens does not quit it.
        Open("PlaySongsMenu");
        int before = Printed.Length;
        // Escape is held across three 20 ms frames, so the press that leaves the song list is
        // still down when the main screen starts.
        for (int frame = 0; frame < 3; frame++)
        {
            Input.Press(KeyCode.Escape);
            SceneManager.Step(0.02f);
        }
        Assert.Equal("GuitarScene", Scene);
        Assert.DoesNotContain("Application.Quit", Printed.Substring(before));

        // With a song chosen, escape on the main screen leaves the song instead of quitting, and
        // it clears the song to -1.
        SongVariables.currentSongId = 2;
        SongVariables.difficulty = 6;
        Open("GuitarScene");
        Assert.DoesNotContain("Application.Quit", Do("key escape"));
        Assert.Equal("GuitarScene", Scene);
        Assert.Equal(-1, SongVariables.currentSongId);
    }

    [Fact]
    public void MenuPanelHidesAndShowsAndTheSliderMovesTheFretboard()
    {
        Open("GuitarScene");
        // Hiding the panel takes time, so the wait lets the Songs button leave the screen.
        Assert.DoesNotContain("[Songs]", Do("toggle MenuPanel off", "wait 0.3", "show"));
        Assert.Contains("[Songs]", Do("toggle MenuPanel on", "show"));

        Do("slide Fretboard 0.75");
        // The slider sets the guitar's x position: 0.75 gives 600 and 1 gives 0.
        Assert.Equal(600, GameObject.Find("Guitar").transform.position.x);
        Do("slide Fretboard 1");
        Assert.Equal(0, GameObject.Find("Guitar").transform.position.x);
    }
}
