/*
 * Example drives a Swipe scene as Unity would, from console lines. Build clears Loop's shared
 * lists and creates a Swipe plus three cards, each with an Animation and a child TextMesh named
 * Text, then sends Start. Step turns one line into a button press, the info or reset command, or a
 * single touch, and then runs one frame. Main prints every card's text before the first line and
 * after each one, until input ends.
 */
using System;
using UnityEngine;

// does unity's part: builds the scene, then runs a frame each input line
public static class Example
{
    // three cards top to bottom, each with a text, and swipe
    public static Swipe Build()
    {
        // Loop's lists are static, so they are cleared first to keep objects and coroutines from
        // an earlier Build, such as another test's, out of this scene's frames.
        Loop.objects.Clear();
        Loop.routines.Clear();
        Swipe swipe = new GameObject("Swipe").AddComponent<Swipe>();
        GameObject[] cards = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cards[i] = new GameObject("Card" + (i + 1));
            cards[i].AddComponent<Animation>();
            // Cards stack downward: Card1 at y 0, Card2 at -1 and Card3 at -2.
            cards[i].transform.position = new Vector3(0, -i, 0);
            // The child is named Text so that Text() can reach it by a path such as Card1/Text.
            new GameObject("Text").AddComponent<TextMesh>().gameObject.transform.parent = cards[i].transform;
        }
        swipe.firstcard = cards[0];
        swipe.secondcard = cards[1];
        swipe.thirdcard = cards[2];
        swipe.gameObject.SendMessage("Start");
        return swipe;
    }

    public static void Step(Swipe swipe, string line)
    {
        // An empty line gives one empty word, which matches no command and is not three words, so
        // its frame runs with no touch. A line such as "began 100 500" becomes one Began touch at
        // (100, 500), with the phase matched ignoring case.
        string[] words = line.Split(' ');
        Touch[] touches = { };
        if (words[0] == "btn")
            swipe.SwipeBtn(int.Parse(words[1]));
        else if (words[0] == "info")
            swipe.Info();
        else if (words[0] == "reset")
            swipe.ResetFirst3();
        else if (words.Length == 3)
            touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(words[0], true), position = new Vector2(float.Parse(words[1]), float.Parse(words[2])) } };
        // Every line runs a frame, so a blank line just lets 0.1 s pass.
        Loop.Frame(touches);
    }

    public static string Text(GameObject card) => GameObject.Find(card.name + "/Text").GetComponent<TextMesh>().text;

    public static void Main()
    {
        Swipe swipe = Build();
        // Step runs only after the body, so the texts print once before any input.
        for (string line = null; ; Step(swipe, line))
        {
            foreach (GameObject card in new[] { swipe.firstcard, swipe.secondcard, swipe.thirdcard })
                Console.WriteLine(card.name + ": " + Text(card).Replace("\n", " / "));
            if ((line = Console.ReadLine()) == null)
                return;
        }
    }
}
