/*
 * Teacher action offered only while the teacher carries a Charger. Precheck replaces the inherited
 * check with a lookup in the actor's inventory. It ignores the teacher argument and never calls
 * base.Precheck.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;using ScenarioManagerLibrary.LocalizationNamespace;using System.Linq;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
namespace Assets.Scripts.Actions
{
    public class TeacherEnsureChargerToStudentExecutable : TeacherExecutableAction
    {
        public TeacherEnsureChargerToStudentExecutable()
        {
        }

        //Precheck:: Teacher must have charger
        public override bool Precheck(TeacherAvatar teacher = null)
        {
            return TeacherActor.Teacher.Inventory.Exists<Charger>();
        }

        public override string ToString()
        {
            return Localizer.Instance.GetString(StringId.ENSURE_CHARGER_TO_STUDENT);
        }
    }
}
