// The console start: loads the game's first scene and feeds it commands read from standard input.
using System;
using System.Globalization;
using System.Text;
using FairyGUI;
using UnityEngine;

/// <summary>
/// Registers the scenes and prefabs, starts the engine loop, then runs one command a line from
/// standard input (wait, show, click, type, swipe, focus, pause, quit) with one frame after each.
/// </summary>
public static class Program {
    /// <summary>
    /// Each engine step advances the game by one sixtieth of a second, and every command is
    /// followed by exactly one such step.
    /// </summary>
    const float FrameTime = 1f / 60f;

    public static int Main(string[] args) {
        // Passing false to UTF8Encoding keeps a byte-order mark out of the start of the output.
        Console.OutputEncoding = new UTF8Encoding(false);
        GameServer.LocalGameServer.Start();
        Scenes.Register();
        EngineLoop.Start();
        // The engine is stepped once before any input is read, so the first command runs against
        // an engine that has already advanced one frame.
        EngineLoop.Step(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null) {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped without being echoed and without
            // a frame step.
            if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) {
                continue;
            }
            // Each command is echoed before it runs, so its output appears under its own line.
            Console.WriteLine("> " + line);
            if (line == "quit") {
                break;
            }
            try {
                // If a command throws, the error is printed and the loop keeps going, and the
                // frame step below still runs.
                Run(line);
            } catch (Exception e) {
                Console.WriteLine("Error: " + e);
            }
            EngineLoop.Step(FrameTime);
        }
        EngineLoop.Quit();
        GameServer.LocalGameServer.Stop();
        return 0;
    }

    /// <summary>Runs one command line.</summary>
    static void Run(string line) {
        // A null separator array splits on any whitespace, and empty pieces are dropped. The line
        // was trimmed and is not empty, so words[0] always exists.
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string command = words[0];
        switch (command) {
            case "wait":
                if (words.Length != 2 || !TryFloat(words[1], out float seconds) || seconds < 0) {
                    Usage("wait SECONDS");
                    return;
                }
                EngineLoop.RunFor(seconds);
                break;
            case "show":
                Console.Write(EndLine(StageDriver.Dump()));
                break;
            case "click":
                if (words.Length != 2) {
                    Usage("click PATH");
                    return;
                }
                // Find prints "not found" and returns null for an unknown path; the command then
                // does nothing.
                GObject clicked = Find(words[1]);
                if (clicked != null) {
                    StageDriver.Click(clicked);
                }
                break;
            case "type":
                if (words.Length < 2) {
                    Usage("type PATH TEXT");
                    return;
                }
                GObject input = Find(words[1]);
                if (input != null) {
                    // The text is taken from the raw line rather than from words, so runs of
                    // spaces inside it are kept.
                    StageDriver.Type(input, TextAfterPath(line, words[1]));
                }
                break;
            case "swipe":
                float x1 = 0, y1 = 0, x2 = 0, y2 = 0;
                if (words.Length != 6 || !TryFloat(words[2], out x1) || !TryFloat(words[3], out y1)
                    || !TryFloat(words[4], out x2) || !TryFloat(words[5], out y2)) {
                    Usage("swipe PATH X1 Y1 X2 Y2");
                    return;
                }
                GObject swiped = Find(words[1]);
                if (swiped != null) {
                    StageDriver.Swipe(swiped, x1, y1, x2, y2);
                }
                break;
            case "focus":
            case "pause":
                // bool.TryParse accepts "true" or "false" in any letter case; anything else prints
                // the usage.
                if (words.Length != 2 || !bool.TryParse(words[1], out bool flag)) {
                    Usage(command + " true|false");
                    return;
                }
                if (command == "focus") {
                    EngineLoop.SetFocus(flag);
                } else {
                    EngineLoop.SetPause(flag);
                }
                break;
            default:
                Console.WriteLine("unknown command: " + command
                    + " (commands: wait, show, click, type, swipe, focus, pause, quit)");
                break;
        }
    }

    static GObject Find(string path) {
        GObject obj = StageDriver.Find(path);
        if (obj == null) {
            Console.WriteLine("not found: " + path);
        }
        return obj;
    }

    /// <summary>The text of a type command: everything after the path, spaces kept.</summary>
    static string TextAfterPath(string line, string path) {
        // The search starts after "type", so a path that matches part of the command word is not
        // found there. For "type name hi  there", the path is found at 5, start is 9, and the
        // result is "hi  there".
        int start = line.IndexOf(path, "type".Length, StringComparison.Ordinal) + path.Length;
        // If the path ends the line, start equals the line length and the text is empty. start + 1
        // skips exactly one separator, and any further spaces are kept.
        return start < line.Length ? line.Substring(start + 1) : "";
    }

    static bool TryFloat(string s, out float value) {
        // The invariant culture makes "0.5" parse the same under every system locale.
        // NumberStyles.Float also accepts a sign, an exponent and surrounding whitespace.
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static string EndLine(string s) {
        if (string.IsNullOrEmpty(s)) {
            return "";
        }
        // Adding a final newline when one is missing makes the next echoed command start on a line
        // of its own.
        return s.EndsWith("\n", StringComparison.Ordinal) ? s : s + "\n";
    }

    static void Usage(string usage) {
        Console.WriteLine("usage: " + usage);
    }
}
