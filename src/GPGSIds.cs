/// <summary>
/// Holds the string IDs passed to Play Games calls: one leaderboard, three achievements and three
/// events. TapController reports the shop-tab events when a tab opens and two of the achievements
/// when the main screen opens with certain atom and mod pairs.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_trick_mode_leaderboard = "YOUR_LEADERBOARD_TRICK_MODE_ID";
    public const string event_mods_tab_opened = "YOUR_EVENT_MODS_TAB_OPENED_ID";
    public const string achievement_classic_fire = "YOUR_ACHIEVEMENT_CLASSIC_FIRE_ID";
    public const string achievement_vaping_the_rainbow = "YOUR_ACHIEVEMENT_VAPING_THE_RAINBOW_ID";
    public const string event_atoms_tab_opened = "YOUR_EVENT_ATOMS_TAB_OPENED_ID";
    public const string achievement_hitman_oh_yeah = "YOUR_ACHIEVEMENT_HITMAN_OH_YEAH_ID";
    public const string event_liquids_tab_opened = "YOUR_EVENT_LIQUIDS_TAB_OPENED_ID";
}
