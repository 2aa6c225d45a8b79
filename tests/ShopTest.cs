/*
 * Checks buying songs and instruments with the player's cash, which starts at 200, and the paged
 * instrument list. Purchases go through BuyScene: a bought song returns to the song list, and a
 * bought instrument goes to the guitar screen, where its program change is sent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ShopTest : GameTest
{
    [Fact]
    public void ASongCheaperThanTheCashIsBoughtAndADearerOneCannotBe()
    {
        Open("PlaySongsMenu");
        Do("click Category3", "click Greensleeves - Traditional");
        string shop = Do("show");
        Assert.Contains("SongTitle: Greensleeves", shop);
        // At a price of 500 against the 200 held, the buy button is disabled and a click on it
        // does nothing.
        Assert.Contains("Price: 500", shop);
        Assert.Contains("[BuyButton] (disabled)", shop);
        Assert.Contains("BuyButton can't be pressed", Do("click BuyButton"));
        Do("click Back");
        Assert.Equal("PlaySongsMenu", Scene);

        // Jingle Bells costs 150, which leaves 50, and once owned it opens the difficulty screen
        // instead of the shop.
        Do("click Category2", "click Jingle Bells - James Lord Pierpont", "click BuyButton");
        Assert.Equal("PlaySongsMenu", Scene);
        Assert.Equal(50, PaymentVariables.GetPlayersCash());
        Do("click Category2", "click Jingle Bells - James Lord Pierpont");
        Assert.Equal("DifficultyScene", Scene);
    }

    [Fact]
    public void PagingRightListsEveryInstrumentOnce()
    {
        Open("InstrumentsScene");
        List<string> listed = new List<string>();
        string page = Do("show");
        // Five presses of Right visit six pages, and the names on each page are collected in
        // order.
        for (int part = 0; part < 5; part++)
        {
            listed.AddRange(Regex.Matches(page, "Name: (.*)").Cast<Match>().Select(m => m.Groups[1].Value.Trim()));
            page = Do("click Right", "show");
        }
        listed.AddRange(Regex.Matches(page, "Name: (.*)").Cast<Match>().Select(m => m.Groups[1].Value.Trim()));
        // The sixth page is the last, so Right is disabled there.
        Assert.Contains("[Right] (not interactable)", page);
        // Taken together, the pages list every instrument once, in the bank's order.
        Assert.Equal(new InstrumentInitializer().getAllInstrumentModels().Values.Select(m => m.name), listed);

        // A later visit pages on from the first page again.
        Do("click Back");
        Open("InstrumentsScene");
        page = Do("click Right", "show");
        // Reopening starts again at the first page, so one press of Right shows the second page,
        // entries 25 to 49.
        Assert.Equal(listed.Skip(25).Take(25), Regex.Matches(page, "Name: (.*)").Cast<Match>().Select(m => m.Groups[1].Value.Trim()));
    }

    [Fact]
    public void AnOwnedInstrumentIsPlayedAndALockedOneIsBoughtThenPlayed()
    {
        Open("InstrumentsScene");
        // Harpsichord is already owned, so it is played at once with program 6.
        Do("click Harpsichord");
        Assert.Equal("GuitarScene", Scene);
        Assert.Contains("program change ch=1 program=6", Printed);

        Open("InstrumentsScene");
        Do("click Right", "click Violin");
        // Violin is locked and on the second page; buying it at 20 leaves 180 and enables
        // instrument 40.
        Assert.Equal("BuyScene", Scene);
        string shop = Do("show");
        Assert.Contains("SongTitle: Violin", shop);
        Assert.Contains("Price: 20", shop);
        Do("click BuyButton");
        Assert.Equal("GuitarScene", Scene);
        Assert.Equal(180, PaymentVariables.GetPlayersCash());
        Assert.True(PaymentVariables.IsInstrumentEnable(40));
        Assert.Contains("program change ch=1 program=40", Printed);
        // Resetting the id keeps instrument 40 from carrying into later tests.
        SongVariables.currentInstrumentId = 25;
    }
}
