using RebirthUI;
using UnityEngine;
using FairyGUI;

/// <summary>
/// Moving on to the next area (event): shows its title and description; the button unlocks it,
/// makes it the current scene and reloads the game scene for it.
/// </summary>
public class RebirthWindow : PopupWindow<RebirthUI.RebirthMainNode>
{
    BaseUISource _uiSource;

    EventData _eventData;

    /// <summary>
    /// Set by the first click, so a second click does not start another transition.
    /// </summary>
    bool _rebirthStarted;

    public RebirthWindow(EventData eventData)
    {
        _eventData = eventData;
        _uiSource = new BaseUISource(true, "RebirthUI");
        AddUISource(_uiSource);
        PackageName = "RebirthUI";
        ResourceName = "RebirthMainNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        RebirthNode node = mainNode.adapterNode.mainNode;
        node.titleLabel.text = Common.LocalizedStringForKey(_eventData.objectConfig.Title, true);
        node.deseLabel.text = Common.LocalizedStringForKey(_eventData.objectConfig.Desc, true);
        node.tripleBtn.onClick.Add(rebirthBtnEvent);
        node.showAni.Play();
    }

    /// <summary>
    /// The area left behind gets its offline time stamped, so its blades earn while away.
    /// ReloadEducationScene keeps the new scene name in user defaults ("currentSceneName"), where
    /// SettingManager reads the current scene.
    /// </summary>
    private void rebirthBtnEvent()
    {
        if (_rebirthStarted)
        {
            return;
        }
        _rebirthStarted = true;
        Debug.Log("RebirthWindow.rebirth to " + _eventData.config.Key);
        EventDataHandler eventHandler = DataHandler<EventDataHandler>.Instance;
        eventHandler.unlockEvent(_eventData);
        // Saves every event, the unlocked one included.
        eventHandler.updateLastOfflineTime(educationData.currentEventData);

        educationData.rebirthReloadData(_eventData);
        // The transition hides every window, this one included.
        SingletonData<PopupManager>.Instance.ReloadEducationScene(_eventData.config.Key);
    }
}
