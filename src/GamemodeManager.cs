/// <summary>
/// The game mode, "free" or "challenge". TapController writes it and RotationHandler reads it.
/// </summary>
public static class GamemodeManager
{
    public static string gamemode = "free";
}
