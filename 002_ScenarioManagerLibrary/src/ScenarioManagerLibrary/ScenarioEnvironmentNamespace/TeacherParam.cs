using ScenarioManagerLibrary.CommonNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// TeacherParam serialization class
    /// Provide functionality for TeacherParam comparison
    /// </summary>
    public class TeacherParam : Param
    {
        /// <summary>
        /// Needed so XmlSerializer can create instances.
        /// </summary>
        public TeacherParam()
        {
        }

        public TeacherParam(LocalizationNamespace.StringId name, ParamType type)
            : base(name, type)
        {
        }
    }
}
