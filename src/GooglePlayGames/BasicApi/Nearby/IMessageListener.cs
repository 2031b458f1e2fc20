/*
 * Message listener contract: it receives a payload with the sender ID and a reliability flag, and
 * it is told when a sender disconnects.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public interface IMessageListener
    {

        void OnMessageReceived(string remoteEndpointId, byte[] data, bool isReliableMessage);


        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
