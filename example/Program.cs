/*
 * Drives the level from text. After building it, each input line sets the mouse axes, pointer and
 * held keys, then runs one or more 1/60 s frames. It then prints the player, camera, sun, figure
 * and crates, followed by every live canvas, text, slider, image, health and beam.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the level, then reads one line per step from standard input (key names held
/// during the line, MouseX=n and MouseY=n mouse motion per frame, @x,y the pointer, *N frames of
/// 1/60 s) and after each line prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var level = new Level();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            int frames = 1;
            var held = new List<KeyCode>();
            // The axes are reset on every line, so mouse motion never carries over to the next
            // line.
            Input.SetAxis("Mouse X", 0);
            Input.SetAxis("Mouse Y", 0);
            foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // *10 runs ten frames. A count that doesn't parse falls through to the branches
                // below and is reported as unknown.
                if (token.StartsWith('*') && int.TryParse(token[1..], out var count))
                    frames = count;
                else if (token.StartsWith("MouseX=") || token.StartsWith("MouseY="))
                    Input.SetAxis(token[..5] + " " + token[5], Number(token[7..]));
                else if (token.StartsWith('@') && token[1..].Split(',') is { Length: 2 } point)
                    Input.mousePosition = new Vector3(Number(point[0]), Number(point[1]), 0);
                else if (Enum.TryParse(token, out KeyCode key) && Enum.IsDefined(key))
                    held.Add(key);
                else
                    Console.WriteLine($"Unknown input '{token}'");
            }
            // Every key is set on each line: keys missing from the line are released, and a key
            // kept across lines counts as newly pressed only on its first line.
            foreach (var key in Enum.GetValues<KeyCode>())
                Input.SetKey(key, held.Contains(key));
            // Pressed keys are cleared at the end of each Step. With *N, a newly pressed key is
            // down only in the first frame, while held keys last all N frames.
            for (int i = 0; i < frames; i++)
                Engine.Step(1 / 60f);
            Print(level);
        }
    }

    /// <summary>
    /// The invariant culture makes 1.5 parse the same under any locale; text that isn't a number
    /// becomes 0.
    /// </summary>
    static float Number(string text) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : 0;

    static void Print(Level level)
    {
        Console.WriteLine(FormattableString.Invariant($"t={Time.time:F2}s player {level.player.transform.position} facing {level.camera.transform.forward}"));
        // Skip(1) drops the crates parent, which GetComponentsInChildren lists first, leaving only
        // the child crates.
        var tags = string.Join(", ", level.crates.GetComponentsInChildren<Transform>().Skip(1).Select(t => $"{t.name} {t.tag}"));
        Console.WriteLine($"  cursor {Cursor.lockState}, frame cap {Application.targetFrameRate}, sun facing {level.sun.transform.forward}, figure at {level.figure.transform.position}, {tags}");
        // FindObjectsByType lists only objects active in the hierarchy, so hidden panels, inactive
        // tabs and their elements are left out. Behaviours of other kinds map to null and are
        // filtered out.
        foreach (var row in UnityEngine.Object.FindObjectsByType<Behaviour>(FindObjectsSortMode.None).Select(shown => shown switch
            {
                Canvas canvas => $"[{canvas.name}]",
                TextMeshProUGUI text => $"  {text.name}: {text.text.TrimEnd().Replace("\n", " | ").Replace("\t", " ")}",
                Slider slider => $"  {slider.name}: {slider.value}/{slider.maxValue}",
                Image image => $"  {image.name}: {image.color}{(image.sprite != null ? " " + image.sprite.name : "")}",
                Health health => $"{health.name}: hp {health.cHealth} at {health.transform.position}",
                LineRenderer beam => FormattableString.Invariant($"Beam {beam.GetPosition(0)} to {beam.GetPosition(1)}, alpha {beam.startColor.a:F2}"),
                _ => null
            }).Where(row => row != null))
            Console.WriteLine(row);
    }
}
