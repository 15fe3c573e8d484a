/*
 * Question-asking action with a 5-second default that GetSequence expands into stand, ask and sit
 * steps, and whose display name comes from the localizer.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

namespace Assets.Scripts.Actions
{
    public class AskQuestionExecutable : ExecutableAction
    {
        private SpeechView _speechView;

        public AskQuestionExecutable()
            : base()
        {
            Duration = 5.0f;
        }

	    /// <summary>
	    /// Builds a new list on each call, ordered so the student stands before asking and sits
	    /// again afterwards.
	    /// </summary>
	    public override List<BaseAction> GetSequence()
	    {
	        var sequence = new List<BaseAction>
	        {
	            new Stand(),
	            new AskQuestion(),
	            new Sit()
	        };

            return sequence;
	    }

	    /// <summary>
	    /// Returns the localized AskQuestion string rather than a type name.
	    /// </summary>
	    public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.AskQuestion);
        }
    }
}
