using UnityEngine;

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A delegate that will be called when we try to start a match for a specific trigger reason. The
    /// match may or may not be valid; call IsDataValid on the match to see if the data is valid, and if so,
    /// start the match immediately. Otherwise, if shouldAutoLaunch is false, then present the match in your
    /// UI; then, if the user finishes the match making process, start the match. If shouldAutoLaunch is true,
    /// you can ignore the match in your UI as the system believes the match should be launched immediately.
    /// </summary>
    /// <param name="match">Match.</param>
    /// <param name="shouldAutoLaunch">
    /// True if the system thinks the user would want the game launched immediately.
    /// </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
