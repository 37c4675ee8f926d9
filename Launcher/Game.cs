/// <summary>
/// The games of the launcher, one tab each; Nothing stays first and is not a game.
/// </summary>
public enum Game
{
    Nothing,
    IFSCL,
    LyokoConquerors
}
