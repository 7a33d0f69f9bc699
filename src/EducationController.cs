/*
 * Sets up and tears down the education scene. Awake reloads scene data, spawns the TrashMan object
 * and a hidden guide layer, and registers UI packages with CacheManager. It then builds the root
 * UIPanel, publishes it through the static eduPanel and starts EducationNode. Start closes the
 * loading and transition windows, then sets music, input and frame rate. OnDestroy clears
 * eduPanel, stops music and coroutines, destroys TrashMan and removes the packages that Awake
 * recorded in _addPackageList.
 */
using System.Collections.Generic;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;

public class EducationController : MonoBehaviour {
    public static UIPanel eduPanel;
    public const string ResourceName = "EducationAdapterNode";
    const string PackName = "Education{0}UI";
    /// <summary>
    /// Records each package added in Awake so that OnDestroy removes exactly the same set.
    /// </summary>
    List<string> _addPackageList = new List<string>();

    void Awake() {
        Common.PropertyTestLog("Profile EducationController Awake ");
        SingletonData<SettingManager>.Instance.ReloadCurrentSceneData();
        awakeTrashMan();
        Global.Instance.CreateGuideLayerNode();
        Global.Instance.GuideLayer.visible = false;
        Common.PropertyTestLog("Profile EducationController ReloadLevel ");
        _addPackageList.Add("EducationUI");
        _addPackageList.Add("EducationBgUI");
        // Each scene loads its own animation package plus those of every later event scene: Event2
        // adds the event2, event3 and event4 packages, and main adds all five.
        if (SingletonData<SettingManager>.Instance.currentSceneName == EduScene.Main) {
            _addPackageList.Add("SheepmainAniUI");
            _addPackageList.Add("Sheepevent1AniUI");
            _addPackageList.Add("Sheepevent2AniUI");
            _addPackageList.Add("Sheepevent3AniUI");
            _addPackageList.Add("Sheepevent4AniUI");
        } else if (SingletonData<SettingManager>.Instance.currentSceneName == EduScene.Event1) {
            _addPackageList.Add("Sheepevent1AniUI");
            _addPackageList.Add("Sheepevent2AniUI");
            _addPackageList.Add("Sheepevent3AniUI");
            _addPackageList.Add("Sheepevent4AniUI");
        } else if (SingletonData<SettingManager>.Instance.currentSceneName == EduScene.Event2) {
            _addPackageList.Add("Sheepevent2AniUI");
            _addPackageList.Add("Sheepevent3AniUI");
            _addPackageList.Add("Sheepevent4AniUI");
        } else if (SingletonData<SettingManager>.Instance.currentSceneName == EduScene.Event3) {
            _addPackageList.Add("Sheepevent3AniUI");
            _addPackageList.Add("Sheepevent4AniUI");
        } else if (SingletonData<SettingManager>.Instance.currentSceneName == EduScene.Event4) {
            _addPackageList.Add("Sheepevent4AniUI");
        }

        foreach (var packName in _addPackageList) {
            CacheManager.AddPackage(packName);
        }

        Common.PropertyTestLog("Profile EducationController AddPackage ");
        // Runs after the packages are added and before the panel builds its UI.
        Resources.UnloadUnusedAssets();
        Common.PropertyTestLog("Profile EducationController UnloadUnusedAssets ");
        var panel = GetComponent<UIPanel>();
        // The packages must already be added here, because CreateUI builds the ResourceName
        // component from the EducationUI package.
        panel.packageName = "EducationUI";
        panel.componentName = ResourceName;
        panel.CreateUI();
        // eduPanel is set before EducationNode starts, so anything that start runs can read it.
        eduPanel = panel;
        EducationUI.EducationNode.Instance.start();
        Common.PropertyTestLog("Profile EducationController CreateUI ");
        Global.Instance.sceneType = GlobalSceneType.SceneTypeEdu;
    }

    private void OnDestroy() {
        eduPanel = null;
        GameSoundManager.stopMusic();
        this.StopAllCoroutines();
        destroyTrashMan();
        // Removes every package added in Awake; clearing the list afterwards leaves nothing for a
        // second pass to remove.
        foreach (var packName in _addPackageList) {
            CacheManager.RemovePackage(packName);   
        }
        _addPackageList.Clear();
    }

    void awakeTrashMan() {
        // Loads the prefab through FileUtils and instantiates it. The component is only logged
        // here; destroyTrashMan reaches it later through TrashMan.instance.
        var temp = SingletonData<FileUtils>.Instance.LoadFromFile<Transform>("TrashManObject.prefab");
        var trashManObject = Instantiate(temp).gameObject;
        var trashMan = trashManObject.GetComponent<TrashMan>();
        Debug.Log("trashMan " + trashMan);
    }
    void destroyTrashMan() {
        // Returns early when no instance exists. After destroying it, the static is set to null so
        // later checks see it as gone.
        if (TrashMan.instance == null) {
            return;
        }
        Destroy(TrashMan.instance.gameObject);
        TrashMan.instance = null;
    }
    
    void Start() {
        Common.PropertyTestLog("Profile EducationController Start ");
        // Posted in Start, after Awake has built the UI, so the loading and transition windows
        // close once the scene exists.
        NotificationCenter.Default.Post("LoadingCloseWindowNotification", null, null);
        NotificationCenter.Default.Post("TransitionCloseWindowNotification", null, null);
        Common.PropertyTestLog("Profile EducationController Post Notification ");

        GameSoundManager.playMusic("EducationBGM");
        Common.PropertyTestLog("Profile EducationController playMusic ");
        Common.PropertyTestLog("Profile EducationController ReloadBuilding ");
        Input.multiTouchEnabled = false;
        // LoadingController sets the same single-touch and 60 fps settings.
        Application.targetFrameRate = 60;
    }
}
