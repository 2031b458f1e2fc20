/*
 * Internal platform contract: it fetches player stats through a native API client pointer with a
 * callback, positions popups, and creates a token client and a platform configuration from client
 * settings.
 */
namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;

    internal interface IClientImpl
    {
        void GetPlayerStats(IntPtr apiClientPtr,
            Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);

        TokenClient CreateTokenClient(bool reset);

        Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);
    }
}
