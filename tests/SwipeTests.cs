/*
 * SwipeTests checks Swipe's behaviour by feeding the example's input lines through Step and
 * reading the console output, where the stubs log clip plays and ads. xUnit builds a new instance
 * for each test, so every test gets a fresh Build, which clears Loop's lists, and its own log.
 * Blank lines in the inputs only let frames pass, so a clip started by a swipe or button can
 * finish its 0.3 s.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Example;

// the jobs of swipe.cs, through the example's scene and input lines
public class SwipeTests
{
    Swipe swipe = Build();
    StringWriter log = new StringWriter();

    string Run(params string[] lines)
    {
        // The console is redirected only here, so output written during Build, before the first
        // Run, is not in log.
        Console.SetOut(log);
        foreach (string line in lines)
            Step(swipe, line);
        return log.ToString();
    }

    string Order() => swipe.firstcard.name + swipe.secondcard.name + swipe.thirdcard.name;
    /// <summary>
    /// A card counts as dealt when its text, with each newline written back as the two characters
    /// \n, equals a whole line of the Poruke resource.
    /// </summary>
    bool Dealt(GameObject card) => (Resources.Load("Poruke") as TextAsset).text.Split('\n').Contains(Text(card).Replace("\n", "\\n"));

    [Fact]
    public void StartShowsTheFirstThreeCardsWithTheirClips()
    {
        Assert.Equal("Card1Card2Card3", Order());
        Assert.Equal("DOBRODOŠLI U\nCUGOPOL", Text(swipe.firstcard));
        Assert.StartsWith("UPUTSTVO ZA IGRU\nPRIPREMITE PIĆE\n", Text(swipe.secondcard));
        Assert.StartsWith("OBAVEZNO PROČITATI\nDVA PUTA\n", Text(swipe.thirdcard));
        // This empty Run only redirects the console so that the Play calls below get logged.
        Run();
        // n / 4 + 1 picks the card and n % 4 the clip, so each card tries Anim0 to Anim3. Twelve
        // logged plays show that every card holds all four clips.
        for (int n = 0; n < 12; n++)
            GameObject.Find("Card" + (n / 4 + 1)).GetComponent<Animation>().Play("Anim" + n % 4);
        Assert.Equal(12, log.ToString().Split("plays").Length - 1);
    }

    [Fact]
    public void InfoShowsAnAd() => Assert.Contains("Advertisement.Show", Run("info"));

    [Fact]
    public void ResetShowsTheStartTextsInTheNewOrder()
    {
        // The btn line's frame and three blank ones move time 0.4 s past the Play, beyond the 0.3
        // s clip.
        Run("btn 1", "", "", "", "reset");
        Assert.Equal("Card2Card3Card1", Order());
        Assert.Equal("DOBRODOŠLI U\nCUGOPOL", Text(swipe.firstcard));
        Assert.StartsWith("OBAVEZNO PROČITATI", Text(swipe.thirdcard));
    }

    [Fact]
    public void ButtonPlaysTheClipThenCyclesTheCardsAndDeals()
    {
        // The card is moved and turned first, so the asserts show that cycling puts it back at
        // lowest with a zero rotation.
        swipe.firstcard.transform.position = new Vector3(9, 9, 0);
        swipe.firstcard.transform.rotation = new Quaternion(0, 0, 1, 1);
        Assert.Contains("Card1 plays Anim1", Run("btn 1", "", "", ""));
        Assert.Equal("Card2Card3Card1", Order());
        Assert.Equal(swipe.lowest, swipe.thirdcard.transform.position);
        Assert.Equal(new Quaternion(0, 0, 0, 0), swipe.thirdcard.transform.rotation);
        Assert.True(Dealt(swipe.thirdcard));
    }

    [Fact]
    public void TwoTouchSwipesDealTwoCards()
    {
        // Each swipe goes 300 right and 20 up, then five frames pass so the clip ends before the
        // next swipe starts.
        string[] swipeRight = { "began 100 500", "ended 400 520", "", "", "", "", "" };
        Run(swipeRight.Concat(swipeRight).ToArray());
        Assert.Equal("Card3Card1Card2", Order());
        Assert.True(Dealt(swipe.secondcard) && Dealt(swipe.thirdcard));
    }

    [Theory]
    [InlineData("60 9", "Anim1")]
    [InlineData("-60 9", "Anim0")]
    [InlineData("9 60", "Anim3")]
    [InlineData("9 -60", "Anim2")]
    public void SwipeDirectionPicksTheClip(string end, string clip)
    {
        // Ends right, left, up and down of the start give Anim1, Anim0, Anim3 and Anim2.
        Assert.Contains("Card1 plays " + clip, Run("began 0 0", "ended " + end));
    }

    [Theory]
    [InlineData("ended 30 30")]
    [InlineData(",,,,,ended 60 0")]
    [InlineData("canceled 60 0,ended 60 0")]
    public void ShortSlowOrCancelledTouchDealsNothing(string lines)
    {
        // Commas split the input into lines: a short move to (30, 30), five blank frames (0.5 s)
        // before the end, or a cancel first. None of them may play a clip.
        Assert.DoesNotContain("plays", Run(("began 0 0," + lines).Split(',')));
    }

    [Fact]
    public void SwipeWhileACardPlaysIsIgnored()
    {
        // The button starts Anim1 between the touch's start and end, so the downward swipe's Anim2
        // must not play.
        Assert.DoesNotContain("Anim2", Run("began 0 0", "btn 1", "ended 0 -60"));
    }
}
