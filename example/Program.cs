// The start: plays the host's part. Loads the menu, then reads the commands README.md lists from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Load resets the engine and plays one frame, so the menu scene is built and awakened before the
// first command is read.
Scenes.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries turns a blank line into an empty array, whose FirstOrDefault is null and
    // reaches case null, and lets words be separated by several spaces.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.FirstOrDefault())
        {
            case "paint":
                // For example "paint body 200 10 10" sets bodyR, bodyG and bodyB, then prints the
                // six preview pixels on one line.
                Scenes.Paint(words[1], float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                Console.WriteLine(string.Join(" ", Scenes.PreviewPixels()));
                break;
            case "start":
                GameObject.Find("MenuManager").GetComponent<MenuManager>().startGame();
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "hold":
            case "release":
                // The button stays as set for every later frame until the opposite command.
                Input.mouseButtons[0] = words[0] == "hold";
                break;
            case "key":
                // The key counts as down only during the next frame played, so a wait must follow
                // it.
                Input.PressKey(words[1]);
                break;
            case "wait":
                // "wait 0.5" plays 30 frames before printing what is on screen.
                Scenes.Play(float.Parse(words[1]));
                PrintScreen();
                break;
            case null:
                break;
            default:
                throw new FormatException();
        }
    }
    // A mistyped command, or paint outside the menu.
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException)
    {
        Console.WriteLine("cannot do: " + line + " (README.md lists the commands)");
    }
}

// Every active Text, the bars' widths, each drawn sprite's object name and screen position, and the clips played.
static void PrintScreen()
{
    foreach (var text in Object.FindObjectsOfType<Text>()) Console.WriteLine(text.text);
    foreach (var bar in Object.FindObjectsOfType<RectTransform>()) Console.WriteLine($"{bar.gameObject.name} width {bar.localScale.x:0.00}");
    foreach (var sprite in Object.FindObjectsOfType<SpriteRenderer>())
    {
        var p = Camera.main.WorldToScreenPoint(sprite.transform.position);
        Console.WriteLine($"{sprite.gameObject.name} at {p.x:0} {p.y:0}");
    }
    if (AudioSource.played.Count > 0) Console.WriteLine("played: " + string.Join(" ", AudioSource.played.Select(c => c.name)));
    // Clearing the record makes each print list only the clips played since the previous one.
    AudioSource.played.Clear();
    Console.WriteLine();
}
