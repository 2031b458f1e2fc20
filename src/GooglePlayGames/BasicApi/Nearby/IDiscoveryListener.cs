/*
 * Discovery listener contract: it gets full details when an endpoint is found and only the ID when
 * one is lost.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public interface IDiscoveryListener
    {

        void OnEndpointFound(EndpointDetails discoveredEndpoint);


        void OnEndpointLost(string lostEndpointId);
    }
}
