namespace RTGUIBase
{
    /// <summary>
    /// Every design-time widget implements this; getCreateCode differs in form between the
    /// widgets, so it is not part of it.
    /// </summary>
    public interface rtgui_widget
    {
        string getName { get; }
        string getType { get; }
    }
}
