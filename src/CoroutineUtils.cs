using UnityEngine;

/// <summary>
/// Runs coroutines for code that is not a MonoBehaviour, on a GameObject kept across scene loads.
/// </summary>
public class CoroutineUtils : MonoBehaviour
{
    private static CoroutineUtils _instance;

    /// <summary>
    /// Made on first use.
    /// </summary>
    public static CoroutineUtils Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("CoroutineUtils");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<CoroutineUtils>();
            }
            return _instance;
        }
    }

    private void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
    }
}
