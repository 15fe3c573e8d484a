/*
 * A campus visual that adds no members to Visual.
 */
namespace ScenarioManagerLibrary.VisualsNamespace
{
    public class CampusVisual : Visual
    {
    }
}
