// Stand-in for the Google Play Games plugin: empty shells for the names that the plugin's files in
// src/ use only in signatures. Nothing calls them.
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { }
    public enum CommonStatusCodes { }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameClient { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}
