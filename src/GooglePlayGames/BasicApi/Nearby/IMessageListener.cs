namespace GooglePlayGames.BasicApi.Nearby
{
    /**
     * An interface for an object that handles Nearby messages received through
     * a connection.
     */
    public interface IMessageListener
    {
        /**
         * Callback for when a message is received through a connection.
         *
         * @param remoteEndpointId The ID of the endpoint from
         *          which the message was received.
         * @param data The data that was sent.
         * @param isReliableMessage Whether or not the message was sent reliably.
         */
        void OnMessageReceived(string remoteEndpointId, byte[] data,
                               bool isReliableMessage);

        /**
         * Callback for when a remote connection is closed.
         *
         * @param remoteEndpointId The ID of the endpoint that sent the message.
         */
        void OnRemoteEndpointDisconnected(string remoteEndpointId);
    }
}
