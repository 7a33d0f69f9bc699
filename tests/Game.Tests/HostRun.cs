using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the host as a player does: a new process fed one command a line, with its saved data in a
/// folder of the test's own; returns all it printed.
/// </summary>
public static class HostRun {
    public static string NewDataDir() {
        string dir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(string dataDir, params string[] commands) {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll")) {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        info.Environment["GAME_DATA_PATH"] = dataDir;
        using (var process = Process.Start(info)) {
            var error = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (string command in commands) {
                process.StandardInput.WriteLine(command);
            }
            process.StandardInput.Close();
            if (!process.WaitForExit(180000)) {
                process.Kill(true);
                throw new TimeoutException("the host did not end: " + string.Join("; ", commands));
            }
            return output.Result + error.Result;
        }
    }

    /// <summary>What the last `show` among the commands printed: the lines from it to the next command.</summary>
    public static string LastScreen(string output) {
        int start = output.LastIndexOf("> show", StringComparison.Ordinal);
        int end = output.IndexOf("\n> ", start + 1, StringComparison.Ordinal);
        return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
    }
}
