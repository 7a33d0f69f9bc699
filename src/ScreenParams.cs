/// <summary>
/// Safe-area insets of iPhone X class screens, taken off the top and bottom of full-screen views.
/// </summary>
public static class ScreenParams
{
    public const float IphoneXTopHeight = 44f;
    public const float IphoneXBottomHeight = 34f;
}
