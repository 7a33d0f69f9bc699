/*
 * Shows frame time and frames per second in the top-left corner using IMGUI.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{   
    float deltaTime = 0.0f;

    void Update()
    {
        // A moving average with weight 0.1: each frame moves deltaTime a tenth of the way toward
        // the newest unscaled frame time.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }
	
    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        GUIStyle style = new GUIStyle();

        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        // A thirtieth of the screen height, so 1080 pixels gives 36.
        style.fontSize = h * 2 / 60;
        style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
