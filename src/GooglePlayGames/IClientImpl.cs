/*
 * Declares internal platform hooks: a progress-report delegate with a success callback, and a
 * client interface. The interface fetches player stats through a native API client pointer, builds
 * a platform configuration, creates a token client and places popups.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    using UnityEngine;

    internal delegate void ReportProgress(
        string id,
        double progress,
        Action<bool> callback
    );

    internal interface IClientImpl
    {
        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback
        );

        global::GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void SetGravityForPopups(IntPtr apiClient, global::GooglePlayGames.BasicApi.Gravity gravity);
    }
}
