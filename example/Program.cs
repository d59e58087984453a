/*
 * Drives the game from standard input: it opens the scene named by the first argument (or Menu),
 * then reads lines until input ends or the application quits. A leading integer runs that many
 * engine steps; any other first word is pressed as a control, with a second word, if it parses as
 * an invariant-culture float, as its value. State is printed after the scene opens and after each
 * line that has words.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Opens a scene and reads commands, one a line: a number runs that many steps, NAME presses a
/// control, NAME VALUE sets a slider. Prints the state after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Open(args.Length > 0 ? args[0] : "Menu");
        Print();
        string line;
        // hasQuit is tested before reading, so a Quit during a step ends the loop without waiting
        // for another line.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // A number always wins: with "5 x", five steps run and the rest is ignored.
            if (int.TryParse(words[0], out int steps))
                Engine.Step(steps);
            else if (!Scenes.Press(words[0], words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : (float?)null))
                Console.WriteLine("unknown control: " + words[0]);
            Print();
        }
    }

    static void Print()
    {
        // Soldiers and net soldiers are projected to one tuple shape, so both kinds print in a
        // single list.
        var soldiers = Object.FindObjectsOfType(typeof(Soldier)).Select(s => (Soldier)s)
            .Select(s => (s.name, s.transform.position, s.Health, s.Stamina))
            .Concat(Object.FindObjectsOfType(typeof(SoldierNet)).Select(s => (SoldierNet)s)
            .Select(s => (s.name, s.transform.position, s.Health, s.Stamina)));
        Console.WriteLine($"{SceneManager.GetActiveScene().name} timeScale {Time.timeScale}"
            + string.Concat(soldiers.Select(s => $" | {s.name} {s.position} health {s.Health:F1} stamina {s.Stamina:F1}")));
    }
}
