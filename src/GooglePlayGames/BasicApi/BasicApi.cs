/*
 * Defines the shared enums of the Play Games basic API: video capture mode, quality and overlay
 * state, the data source for fetches, and leaderboard collection, start and time span, plus the
 * delegate that receives invitations.
 */
using System;

namespace GooglePlayGames.BasicApi
{
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1, which keeps it outside the 0-based range of the real values.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1,
    }

    public enum VideoQualityLevel
    {
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }

    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4
    }
        
    public enum DataSource
    {
        ReadCacheOrNetwork=0,
        ReadNetworkOnly=1
    }

    /// <summary>
    /// Each member has its own bit, so Public (1) and Social (2) can be ORed into 3.
    /// </summary>
    [Flags]
    public enum LeaderboardCollection
    {
        Public = 1 << 0,
        Social = 1 << 1
    }

    public enum LeaderboardStart
    {
        TopScores=1,
        PlayerCentered=2
    }

    public enum LeaderboardTimeSpan
    {
        Daily=1,
        Weekly=2,
        AllTime=3
    }

    public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
