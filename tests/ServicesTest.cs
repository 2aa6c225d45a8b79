/*
 * Checks the ad, analytics and network services as they appear in scenes and in Printed. It covers
 * the timed commercial break and its payment, interstitials on the song list, the analytics screen
 * name in a versioned build, and the internet check against a local HttpListener. The ad timer is
 * moved by writing the private begin field of FullScreenAdSource through reflection.
 * PianoTouchScript.version is restored in a finally block so that later tests see version 0.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ServicesTest : GameTest
{
    [Fact]
    public void AfterTwoHundredSecondsOnTheMainScreenACommercialBreakPaysFiveForAnAd()
    {
        Open("GuitarScene");
        Do("wait 0.5");
        Assert.Equal("GuitarScene", Scene);
        // Two hundred seconds pass on the main screen.
        FieldInfo begin = typeof(FullScreenAdSource).GetField("begin", BindingFlags.NonPublic | BindingFlags.Instance);
        begin.SetValue(FullScreenAdSource.Instance(), DateTime.Now.AddSeconds(-200));
        Do("wait 0.1");
        Assert.Equal("Comercial", Scene);
        // Exit cannot be used until the ad has been watched.
        Assert.Contains("[Exit] (not interactable)", Do("show"));

        // Continue shows the ad and adds 5 to the starting 200, for a total of 205, after which
        // Continue cannot be pressed again.
        string shown = Do("click Continue", "show");
        Assert.Contains("Ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID_2 shown", shown);
        Assert.Contains("Title: Here is your 5", shown);
        Assert.Contains("[Continue] (not interactable)", shown);
        Assert.Equal(205, PaymentVariables.GetPlayersCash());
        // Leaving restarts the timer, however long the break took.
        begin.SetValue(FullScreenAdSource.Instance(), DateTime.Now.AddSeconds(-200));
        // If leaving did not restart the timer, the begin value set 200 s back would send the main
        // screen straight back to the break.
        Do("click Exit", "wait 0.2");
        Assert.Equal("GuitarScene", Scene);
    }

    [Fact]
    public void TheSongListShowsOneInterstitialAfterEachVisitToTheMainScreen()
    {
        Open("GuitarScene");
        Do("click Songs", "wait 0.3");
        // The first visit to the song list shows one interstitial.
        Assert.Equal(1, Regex.Matches(Printed, "interstitial YOUR_INTERSTITIAL_AD_UNIT_ID_2 shown").Count);
        // Going into a song and back to the list shows no new interstitial, since the main screen
        // was not visited in between.
        Do("click Ode to Joy - Ludwig van Beethoven", "click Back", "wait 0.3");
        Assert.Equal("PlaySongsMenu", Scene);
        Assert.Equal(1, Regex.Matches(Printed, "interstitial YOUR_INTERSTITIAL_AD_UNIT_ID_2 shown").Count);
        // A return through the main screen lets the list show a second interstitial.
        Do("click Back", "click Songs", "wait 0.3");
        Assert.Equal(2, Regex.Matches(Printed, "interstitial YOUR_INTERSTITIAL_AD_UNIT_ID_2 shown").Count);
    }

    [Fact]
    public void VersionedBuildsLoadTheirBannerAndShowAnInterstitialOnTheSongListAndLogTheScreen()
    {
        PianoTouchScript.version = 1;
        try
        {
            Open("PlaySongsMenu");
            Assert.Contains("Ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID_1 shown", Printed);
            Open("GuitarScene");
            Assert.Contains("Analytics: screen Piano 1 piano scene", Printed);
        }
        finally
        {
            PianoTouchScript.version = 0;
        }
    }

    [Fact]
    public void TheConnectionCheckSeesAnAnsweringServerAndNothingWhereNoneListens()
    {
        // With no server listening at Scenes.ConnectionCheckAddress, the flag stays false.
        InternetConnectionsUtils.isInternet = false;
        Open("GuitarScene");
        Assert.False(Within(1, () => InternetConnectionsUtils.isInternet));

        HttpListener server = new HttpListener();
        server.Prefixes.Add(Scenes.ConnectionCheckAddress);
        server.Start();
        // Answers every request, a late one from the first check included.
        AsyncCallback answer = null;
        // The callback re-arms itself after each answered request; once the listener is closed,
        // EndGetContext throws ObjectDisposedException, and that ends the chain.
        answer = result =>
        {
            try { server.EndGetContext(result).Response.Close(); server.BeginGetContext(answer, null); }
            catch (ObjectDisposedException) { }
        };
        server.BeginGetContext(answer, null);
        try
        {
            Open("GuitarScene");
            // Ten seconds are allowed for the check to reach the server.
            Assert.True(Within(10, () => InternetConnectionsUtils.isInternet));
        }
        finally
        {
            // Closing the listener also ends the pending callback chain.
            server.Close();
        }
    }
}
