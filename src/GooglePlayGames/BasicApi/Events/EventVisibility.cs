namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Represents whether or not an event should be readily visible to the game or hidden.
    /// </summary>
    /// <remarks>
    /// Games are encouraged to employ this notion when showing progress of player's event count to
    /// the user. Hidden events are to ramp up event counters without the user's knowledge.
    /// </remarks>
    public enum EventVisibility
    {
        /// <summary>
        /// Numbering starts at 1, so a default of 0 matches neither visibility.
        /// </summary>
        Hidden = 1,

        Revealed = 2,
    }
}
