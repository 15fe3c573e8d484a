/*
 * A teachers' room visual that adds no members to Visual.
 */
namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class TeachersRoomVisual : Visual
    {
    }
}
