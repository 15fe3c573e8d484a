using System;
using System.Xml.Serialization;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.AISettingsNamespace.Reasoner
{
    /// <summary>
    /// A student's reasoner: judges the teacher's deals with the student's actions. Each concrete
    /// reasoner has a parameterless constructor (for the scenario XML, which names its type) and
    /// one taking (Random, Mind, Student, BaseReasonerData) (see Student.InitializeReasoner).
    /// </summary>
    [XmlInclude(typeof(SimpleReasoner))]
    public abstract class BaseReasoner
    {
        protected readonly Random Random;
        protected readonly Mind Mind;
        protected readonly Student Student;
        protected readonly BaseReasonerData Data;

        protected BaseReasoner()
        {
        }

        protected BaseReasoner(Random random, Mind mind, Student student, BaseReasonerData data)
        {
            Random = random;
            Mind = mind;
            Student = student;
            Data = data;
        }

        /// <summary>
        /// The result of the teacher's deal with the student's action: 1 for a correct deal, -1
        /// for a wrong one and 0 for no effect.
        /// </summary>
        public abstract int ApplyDealMethod(BaseAction dealMethod, BaseAction target);

        /// <summary>
        /// How much the student leans to the action type when deciding; 0 means never.
        /// </summary>
        public virtual double GetActionWeight(Type actionType)
        {
            return 1.0;
        }

        /// <summary>
        /// Logs the reasoner's state.
        /// </summary>
        public abstract void printState();
    }
}
