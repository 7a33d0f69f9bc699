/// <summary>
/// Notification name constants, each string equal to its field name. Names posted through
/// GuideDataHandler.PostNotification reach the notification center only while a guide is running.
/// </summary>
public class GuideNotification
{
    public const string PopupWindowOnShowNotification = "PopupWindowOnShowNotification";
    public const string PopupWindowOnHideNotification = "PopupWindowOnHideNotification";
    public const string PopupWindowWillHideNotification = "PopupWindowWillHideNotification";
    public const string TouchGuideLayerMaskNotification = "TouchGuideLayerMaskNotification";
    public const string BackHomeGuideCheckNotification = "BackHomeGuideCheckNotification";

    public const string GuideStepInTouchBlockButtonNotification = "GuideStepInTouchBlockButtonNotification";
    public const string Guide2CheckNotification = "Guide2CheckNotification";

    public const string Guide5CheckNotification = "Guide5CheckNotification";
    public const string Guide8CheckNotification = "Guide8CheckNotification";
    public const string Guide9CheckNotification = "Guide9CheckNotification";
}
