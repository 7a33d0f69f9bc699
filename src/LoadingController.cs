/*
 * Starts the loading scene. Start sets input, frame rate, the default font and FairyGUI defaults
 * for the modal layer and touch sensitivity, then binds the loader and loading UI and shows
 * LoadingWindow. OnDestroy destroys any TrashMan instance still alive.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingController : MonoBehaviour {
    void Awake() {
    }
    void Start() {
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
        SetDefaultFont();
        // An opaque black modal layer.
        UIConfig.modalLayerColor = new Color(0, 0, 0, 1);
        UIConfig.touchScrollSensitivity = 80;
        UIConfig.touchDragSensitivity = 0;
        // Runs after the font and UIConfig are set, so the window is created with those defaults.
        InitLoading();
    }

    private void SetDefaultFont(string lang = null) {
        if (lang == null) {
            // With no argument, the language comes from Common.GetCurrentLanguage.
            lang = Common.GetCurrentLanguage();
        }
        if (lang == null || lang == "en") {
            // FairyGUI api 目前还没有动态修改字体的api。默认用英文字体
            UIConfig.defaultFont = "res/Fonts/LinotypeDINNextLTProBoldCondensed";
        }
        else {
            UIConfig.defaultFont = "res/Fonts/SourceHanSansCN-Bold";
        }
        UIConfig.defaultFont = "res/Fonts/LinotypeDINNextLTProBoldCondensed";
    }
    
    void InitLoading() {
        Common.PropertyTestLog("Profile LoadingController InitLoading ");
        CustomLoaderBinder.BindAll();
        // Binding runs before the window is created, so its components use the bound classes.
        LoadingUI.LoadingUIBinder.BindAll();
        LoadingWindow window = new LoadingWindow();
        window.Show();
        Common.PropertyTestLog("Profile LoadingController ShowWindow LoadingWindow ");
    }

    void OnDestroy() {
        destroyTrashMan();
    }

    void destroyTrashMan() {
        // Returns early when no instance exists and sets the static to null after destroying it.
        if (TrashMan.instance == null) {
            return;
        }
        Destroy(TrashMan.instance.gameObject);
        TrashMan.instance = null;
    }
}
