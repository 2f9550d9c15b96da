// The host: plays Unity's part. It fills the build list, loads scene 0 and runs the player loop on
// typed lines: tap NAME | move NAME x y z | wait SECONDS | screen | quit.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.AddAll();
Host.LoadFirstScene();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
    try
    {
        switch (w[0])
        {
            case "tap": Host.Click(Find(string.Join(" ", w[1..]))); break;
            case "move": Find(string.Join(" ", w[1..^3])).transform.position = new Vector3(F(w[^3]), F(w[^2]), F(w[^1])); break;
            case "wait": Host.Run(F(w[1])); break;
            case "screen":
                Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                    if (Array.TrueForAll(t.GetComponentsInParent<CanvasGroup>(), g => g.alpha > 0f)) // faded out: unseen
                        Console.WriteLine("  " + t.name + ": " + t.text);
                break;
            case "quit": Application.Quit(); break;
            default: throw new ArgumentException("commands: tap NAME, move NAME x y z, wait SECONDS, screen, quit");
        }
    }
    catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("? " + e.Message);
    }
}
PlayerPrefs.Save(); // as Unity saves on quit
