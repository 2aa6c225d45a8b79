using System.Text.RegularExpressions;
using Xunit;

public class MainScreenTest : GameTest
{
    [Fact]
    public void FirstRunShowsTheTutorialOnceThenTheMainScreenSoundsATappedFret()
    {
        Player.Open("GuitarScene");
        Assert.Equal("Tutorial", Scene);
        Do("click Back");
        Assert.Equal("GuitarScene", Scene);
        string screen = Do("show");
        Assert.Matches("Background: <[123]>", screen);

        string tapped = Do("tap E1 1");
        Assert.Contains("Synth: note on ch=1 n=64 v=127", tapped);
        Assert.DoesNotContain("note off ch=1 n=64", tapped);
        Assert.Contains("Synth: note off ch=1 n=64", Do("wait 0.5"));
    }
}
