using System;
using System.Collections.Generic;
using System.Linq;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.AISettingsNamespace.Reasoner
{
    /// <summary>
    /// Judges deals by SimpleReasonerData and keeps, per misbehaviour, how strongly the student
    /// leans to it (1 at first, halved by each correct deal with it).
    /// </summary>
    public class SimpleReasoner : BaseReasoner
    {
        private readonly Dictionary<Type, double> _tendencies = new Dictionary<Type, double>();

        public SimpleReasoner()
        {
        }

        public SimpleReasoner(Random random, Mind mind, Student student, BaseReasonerData data)
            : base(random, mind, student, data)
        {
        }

        private Dictionary<Type, SimpleReasonerDataObject> Actions
        {
            get { return ((SimpleReasonerData)Data).ActionDictionary; }
        }

        /// <summary>
        /// 0 when the target is not a "misbehaviour" of the data. 1 when the deal's full type name
        /// is in the target's CorrectDealDictionary: the student's leaning to that misbehaviour
        /// halves and concentration rises by 10*(0.5+A), enjoyment falls by 2*(1.5-A). -1 when the
        /// deal is another teacher action of behaviour type "deal" or "WrongDeal": concentration
        /// falls by 2*(0.5+N) and enjoyment by 5*(0.5+N). 0 for anything else.
        /// </summary>
        public override int ApplyDealMethod(BaseAction dealMethod, BaseAction target)
        {
            SimpleReasonerDataObject targetData;
            if (!Actions.TryGetValue(target.GetType(), out targetData) || targetData.BehaviorType != "misbehaviour")
                return 0;

            var p = Student.Personality;

            if (targetData.CorrectDealDictionary.ContainsKey(dealMethod.GetType().FullName))
            {
                _tendencies[target.GetType()] = Tendency(target.GetType()) * 0.5;
                Mind.Change(10 * (0.5f + p.A), -2 * (1.5f - p.A), 0);
                return 1;
            }

            SimpleReasonerDataObject dealData;
            if (Actions.TryGetValue(dealMethod.GetType(), out dealData) && (dealData.BehaviorType == "deal" || dealData.BehaviorType == "WrongDeal"))
            {
                Mind.Change(-2 * (0.5f + p.N), -5 * (0.5f + p.N), 0);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 0 for an action the data lacks or has disabled, otherwise the student's leaning to it.
        /// </summary>
        public override double GetActionWeight(Type actionType)
        {
            SimpleReasonerDataObject data;
            if (!Actions.TryGetValue(actionType, out data) || !data.Enabled)
                return 0;
            return Tendency(actionType);
        }

        private double Tendency(Type actionType)
        {
            double tendency;
            return _tendencies.TryGetValue(actionType, out tendency) ? tendency : 1.0;
        }

        public override void printState()
        {
            var snapshot = Mind.GetSnapshot();
            UnityDebugger.Log(string.Format("{0}: concentration {1}, enjoyment {2}, knowledge {3}; leanings: {4}",
                Student.FullName, snapshot.Concentration, snapshot.Enjoyment, snapshot.Knowledge,
                string.Join(", ", _tendencies.Select(t => t.Key.Name + " " + t.Value))));
        }
    }
}
