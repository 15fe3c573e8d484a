using System;

namespace ScenarioManagerLibrary.CommonNamespace
{
    /// <summary>
    /// Names the columns shown for an action, comma-separated, e.g. "ShortId,ActorId".
    /// </summary>
    public class ActionViewAttribute : Attribute
    {
        public string Columns { get; private set; }

        public ActionViewAttribute(string columns)
        {
            Columns = columns;
        }
    }
}
