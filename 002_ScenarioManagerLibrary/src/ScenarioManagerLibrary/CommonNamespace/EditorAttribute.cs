using System;

namespace ScenarioManagerLibrary.CommonNamespace
{
    /// <summary>
    /// Marks a property or field as editable in the scenario editor.
    /// </summary>
    public class EditorAttribute : Attribute
    {
    }
}
