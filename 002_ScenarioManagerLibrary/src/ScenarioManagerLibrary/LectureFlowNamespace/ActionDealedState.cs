using System;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// None: Player has not make a action yet.
    /// NotDealed: The player has not applied the technology.
    /// DealedCorrectly: The player has used the correct technology..
    /// DealedWrong: Player has applied the wrong technology.
    /// DealingIgnored: Player has ignored the required action warnings.
    /// </summary>
    [Serializable]
    public enum ActionDealedState
    {
        /// <summary>
        /// None is zero, so a fresh record reads as no action taken yet, distinct from NotDealed.
        /// </summary>
        None,
        NotDealed,
        DealedCorrectly,
        DealedWrong,
        /// <summary>
        /// Ignoring warnings is its own outcome, separate from a wrong technology.
        /// </summary>
        DealingIgnored
    }
}
