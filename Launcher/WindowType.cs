/// <summary>
/// ShowWindow commands of the window manager.
/// </summary>
public enum WindowType
{
    Minimized = 6
}
