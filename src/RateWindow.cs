using RateUI;
using UnityEngine;
using FairyGUI;

/// <summary>
/// Rating prompt: five stars and a rate button. Rating with all five stars opens the store's
/// review page, a lower rating asks for feedback by mail. The full-screen close button closes it
/// (PopupWindow wires fullScreenCloseButton to CloseBtnEvent).
/// </summary>
public class RateWindow : PopupWindow<RateUI.RateMainNode>
{
    public const string StoreReviewURL = "itms-apps://apps.apple.com/app?action=write-review";

    BaseUISource _uiSource;

    GButton[] _stars;

    /// <summary>
    /// Stars chosen, 0 until the first star is clicked.
    /// </summary>
    int _rate;

    public RateWindow()
    {
        _uiSource = new BaseUISource(true, "RateUI");
        AddUISource(_uiSource);
        PackageName = "RateUI";
        ResourceName = "RateMainNode";
    }

    public override void Dispose()
    {
        _uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        RateNode node = mainNode.adapterNode.mainNode;
        node.titleLabel.text = Common.LocalizedStringForKey("rateTitle");
        node.rateBtn.onClick.Add(rateBtnEvent);

        _stars = new GButton[] { node.star1, node.star2, node.star3, node.star4, node.star5 };
        for (int i = 0; i < _stars.Length; i++)
        {
            int rate = i + 1;
            _stars[i].onClick.Add(() => starEvent(rate));
        }

        _rate = 0;
        reloadView();
    }

    private void starEvent(int rate)
    {
        _rate = rate;
        reloadView();
    }

    /// <summary>
    /// Stars up to the rate are lit; the rate button works once a star is chosen (status page 1).
    /// </summary>
    private void reloadView()
    {
        RateNode node = mainNode.adapterNode.mainNode;
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].selected = i < _rate;
        }
        node.status.selectedIndex = _rate > 0 ? 1 : 0;
        node.rateBtn.touchable = _rate > 0;
    }

    private void rateBtnEvent()
    {
        if (_rate <= 0)
        {
            return;
        }
        Debug.Log("RateWindow.rate " + _rate);
        if (_rate >= _stars.Length)
        {
            Application.OpenURL(StoreReviewURL);
        }
        else
        {
            string title = string.Format(Common.LocalizedStringForKey("{0} feedback"), Common.LocalizedStringForKey("AppName"));
            string content = string.Format(Common.LocalizedStringForKey("version:{0}"), Application.version);
            SingletonData<GamePurchasing.IAPManager>.Instance.SendMail(title, string.Empty, content, Common.LocalizedStringForKey("OkTitle"), Common.LocalizedStringForKey("CancelTitle"), Common.LocalizedStringForKey("OkTitle"));
        }
        this.CloseBtnEvent();
    }
}
