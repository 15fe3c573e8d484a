/*
 * Bundles the scenario student, its AI settings and its personal environment so that
 * StudentAvatar.Init can receive them in one call.
 */
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using Student = ScenarioManagerLibrary.ScenarioEnvironmentNamespace.Student;

namespace Assets.Scripts.Avatars
{
    public class StudentAvatarParameters
    {
        public Student Student { get; set; }

        public AISettings AiSettings { get; set; }

        public PersonalEnvironment PersonalEnvironment { get; set; }
    }
}
