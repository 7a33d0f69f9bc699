using System;
using UnityEngine;

/// <summary>
/// Build settings read from this machine's environment: the game server address and the test
/// switches (test tool button, guide skipping, FPS display), all off unless set to 1.
/// </summary>
public static class CommonConfig
{
    public const string DefaultServerUrl = "http://127.0.0.1:8080";

    private static bool? _canShowFPS;

    /// <summary>
    /// Set by InitServerUrl from GAME_SERVER_URL; the default until then.
    /// </summary>
    public static string serverUrl { get; private set; } = DefaultServerUrl;

    public static bool supportTestTool
    {
        get { return IsOn("GAME_TEST_TOOL"); }
    }

    public static bool canSkipGuide
    {
        get { return IsOn("GAME_SKIP_GUIDE"); }
    }

    /// <summary>
    /// Starts from GAME_SHOW_FPS; the test menu flips it at run time.
    /// </summary>
    public static bool canShowFPS
    {
        get
        {
            if (_canShowFPS == null)
            {
                _canShowFPS = IsOn("GAME_SHOW_FPS");
            }
            return _canShowFPS.Value;
        }
        set { _canShowFPS = value; }
    }

    public static void InitServerUrl()
    {
        string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        serverUrl = string.IsNullOrEmpty(url) ? DefaultServerUrl : url.TrimEnd('/');
        Debug.Log("CommonConfig serverUrl " + serverUrl);
    }

    private static bool IsOn(string name)
    {
        return Environment.GetEnvironmentVariable(name) == "1";
    }
}
