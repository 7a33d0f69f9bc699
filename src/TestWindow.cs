/*
 * Minimal popup that loads the "TestNode" component from the "TestUI" package, adds no behaviour
 * of its own in OnInit, and releases the package on Dispose.
 */
using CommonUI;
using GameLib;
using UnityEngine;

public class TestWindow : PopupWindow<TestUI.TestNode>
{
    private BaseUISource _uiSource;

    public TestWindow()
    {
        _uiSource = new BaseUISource(true, "TestUI");
        AddUISource(_uiSource);
        PackageName = "TestUI";
        ResourceName = "TestNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
    }
}
