/*
 * A school visual that adds no members to Visual.
 */
namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class SchoolVisual : Visual
    {
    }
}
