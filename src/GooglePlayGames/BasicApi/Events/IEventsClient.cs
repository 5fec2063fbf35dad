using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// This interface specifies the client contract for event related methods.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Loads accessible event objects.
        /// </summary>
        /// <param name="source">Value indicating the data source to be used for the event.</param>
        /// <param name="callback">Callback to be fired when the event data has been retrieved.
        /// </param>
        void FetchAllEvents(DataSource source,
                            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Loads the event objects identified by eventId.
        /// </summary>
        /// <param name="source">Value of
        /// <see cref="GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork" /> causes the most
        /// recent, locally cached data to be retrieved. Local cache data will update from the
        /// server as the data becomes stale. Value of
        /// <see cref="GooglePlayGames.BasicApi.DataSource.ReadNetworkOnly" /> forces a fetch from
        /// the server.</param>
        /// <param name="eventId">Identifier of the event object to be returned.</param>
        /// <param name="callback">Callback method to be fired when the event data has been
        /// retrieved.</param>
        void FetchEvent(DataSource source,
                        string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments the event referenced by the given id.
        /// </summary>
        /// <param name="eventId">The identifier of the event.</param>
        /// <param name="stepsToIncrement">The number of steps to be incremented.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
