/// <summary>
/// The display states of an animated UI element.
/// </summary>
public static class UiAnimation
{
    public enum UiAnimationDisplayState
    {
        Hidden = 0,
        Opening = 1,
        Visible = 2,
        Closing = 3
    }
}
