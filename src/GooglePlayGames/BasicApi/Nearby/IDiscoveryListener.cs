namespace GooglePlayGames.BasicApi.Nearby
{
    /**
     * An interface for an object that handles Nearby Discover Events.
     */
    public interface IDiscoveryListener
    {
        /**
         * Callback for when a remote endpoint has been found.
         *
         * @param discoveredEndpoint Details about the discovered endpoint.
         */
        void OnEndpointFound(EndpointDetails discoveredEndpoint);

        /**
         * Callback for when a remote endpoint is no longer available.
         *
         * @param lostEndpointId The ID of the endpoint that was lost.
         */
        void OnEndpointLost(string lostEndpointId);
    }
}
