using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Listener for the event of the player receiving invitation to play.
    /// The parameters are the received invitation and whether the game should
    /// automatically accept it or not.
    /// </summary>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
        bool shouldAutoAccept);
}
