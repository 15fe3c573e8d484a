/*
 * Carries an optional classroom layout state and a board texture name.
 */
using ScenarioManagerLibrary.Enums;

namespace Assets.Scripts.Managers
{
    public class ClassroomChangeParams
    {
        public ClassroomState? ClasroomState { get; set; }
        public string BoardTextureName { get; set; }
    }
}
