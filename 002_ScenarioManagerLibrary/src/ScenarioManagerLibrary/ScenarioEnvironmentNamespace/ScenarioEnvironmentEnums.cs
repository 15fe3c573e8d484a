/*
 * ParamStatusType values carry the change's sign (-1, 0, 1); ParamType and Placement count from
 * zero.
 */
namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    public enum ParamType { Positive, Negative }
    public enum Placement { Classroom, Corridor, ImmediatelyBeside, Specialization }
    public enum ParamStatusType { DownChange = -1, NotChange = 0, UpChange = 1 }
}
