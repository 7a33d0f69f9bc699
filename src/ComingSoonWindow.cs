/*
 * Shows a popup whose only wired button closes it, with no reward or other action, and releases
 * its UI package on dispose.
 */
using ComingSoonUI;
using UnityEngine;
using FairyGUI;
using GameLib.NotificationCenter;

public class ComingSoonWindow : PopupWindow<ComingSoonUI.ComingSoonMainNode>
{
    BaseUISource _uiSource;

    public ComingSoonWindow()
    {
        _uiSource = new BaseUISource(true, "ComingSoonUI");
        AddUISource(_uiSource);
        PackageName = "ComingSoonUI";
        ResourceName = "ComingSoonMainNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        // The button just closes the window; nothing is granted or tracked.
        mainNode.adapterNode.mainNode.doubleBtn.onClick.Add(this.CloseBtnEvent);
    }
}
