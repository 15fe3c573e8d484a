using System;
using System.Collections.Generic;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.AISettingsNamespace
{
    /// <summary>
    /// A student's state of mind: concentration, enjoyment and knowledge, each kept from 0 to 100.
    /// The actions around the student move it (Update), and it weighs which action the student
    /// takes next (Decide).
    /// </summary>
    public class Mind
    {
        private float _concentration;
        private float _enjoyment;
        private float _knowledge;
        /// <summary>How many actions of each type this student has completed.</summary>
        private readonly Dictionary<Type, int> _completed = new Dictionary<Type, int>();

        /// <summary>
        /// Judges the teacher's deals; set by Student.InitializeReasoner.
        /// </summary>
        public BaseReasoner BaseReasoner { get; set; }

        /// <summary>
        /// Starts with concentration and enjoyment from 40 to 60 and knowledge from 0 to 20.
        /// </summary>
        public Mind(Random random)
        {
            _concentration = random.Next(40, 61);
            _enjoyment = random.Next(40, 61);
            _knowledge = random.Next(0, 21);
        }

        /// <summary>
        /// Moves the mind by the applied action's effect over DeltaTime and returns the new state.
        /// Rates per unit of DeltaTime (traits from 0 to 1; with all traits 0.5 every trait factor is 1):
        /// - a student misbehaviour: concentration -4*s*(1.5-C), enjoyment +2*s*(0.5+E), where
        ///   s = 1 + 0.25*(int)SeverityLevel;
        /// - another student action: concentration +1*(0.5+C), knowledge +0.5*(0.5+O);
        /// - a teacher lecture: knowledge +2*(0.5+O), concentration -(1 + overtime/6)*(1.5-C),
        ///   enjoyment -0.5*(1.5-O);
        /// - teacher idle: concentration -2*(1.5-C), enjoyment -1*(1.5-E);
        /// - another teacher action dealing with a student action (TargetAction set):
        ///   concentration +3*(0.5+A), enjoyment -1*(1.5-A);
        /// - any other teacher action: concentration +1*(0.5+O), enjoyment +1*(0.5+E).
        /// Teacher actions are divided by (1 + RepeatCount); a forced action counts twice; every
        /// effect is divided by (1 + DistanceToAction/5); losses are multiplied by (0.5+N).
        /// </summary>
        public MindSnapshot Update(MindUpdateParams prms, OceanPersonality personality)
        {
            var action = prms.AppliedAction;
            if (action == null)
                return GetSnapshot();

            var p = personality;
            float dc = 0, de = 0, dk = 0;

            if (action is StudentAction)
            {
                if (action.IsMisbehaviour)
                {
                    var severity = 1 + 0.25f * (int)action.SeverityLevel;
                    dc = -4 * severity * (1.5f - p.C);
                    de = 2 * severity * (0.5f + p.E);
                }
                else
                {
                    dc = 1 * (0.5f + p.C);
                    dk = 0.5f * (0.5f + p.O);
                }
            }
            else
            {
                if (action is TeacherLecture)
                {
                    dk = 2 * (0.5f + p.O);
                    dc = -(1 + prms.LectureOvertime / 6f) * (1.5f - p.C);
                    de = -0.5f * (1.5f - p.O);
                }
                else if (action is TeacherIdle)
                {
                    dc = -2 * (1.5f - p.C);
                    de = -1 * (1.5f - p.E);
                }
                else if (prms.TargetAction != null)
                {
                    dc = 3 * (0.5f + p.A);
                    de = -1 * (1.5f - p.A);
                }
                else
                {
                    dc = 1 * (0.5f + p.O);
                    de = 1 * (0.5f + p.E);
                }

                var repeat = 1f / (1 + prms.RepeatCount);
                dc *= repeat;
                de *= repeat;
                dk *= repeat;
            }

            var scale = prms.DeltaTime / (1 + prms.DistanceToAction / 5f);
            if (prms.IsForced)
                scale *= 2;

            Change(Loss(dc, p) * scale, Loss(de, p) * scale, Loss(dk, p) * scale);
            return GetSnapshot();
        }

        /// <summary>
        /// Neurotic students feel losses more: a negative change is multiplied by (0.5 + N).
        /// </summary>
        private static float Loss(float delta, OceanPersonality p)
        {
            return delta < 0 ? delta * (0.5f + p.N) : delta;
        }

        /// <summary>
        /// Picks the type of the student's next action among the given ones, at random with the
        /// given generator, in proportion to a weight; null when no action has a weight.
        /// Weight = reasoner weight (0 for an action its data does not have enabled; 1 without a
        /// reasoner) divided by (1 + 0.5 * times the student completed that type), times:
        /// - for a misbehaviour: (1 + (100-concentration)/50 + (100-enjoyment)/100)
        ///   * max(0.1, 1 + (E + N - C - A)/2) * (1 + distToTeacher/10)
        ///   * (1 + (100 - class concentration average)/100) / (1 + 0.25*(int)SeverityLevel);
        /// - for any other action: (0.1 + concentration/100) * (0.5 + C).
        /// </summary>
        public Type Decide(List<StudentAction> allActions, OceanPersonality personality, TeacherParams avgParams, float distToTeacher, Random random)
        {
            var p = personality;
            var candidates = new List<KeyValuePair<Type, double>>();
            double total = 0;

            foreach (var action in allActions)
            {
                var type = action.GetType();
                double weight = BaseReasoner != null ? BaseReasoner.GetActionWeight(type) : 1.0;

                if (action.IsMisbehaviour)
                {
                    weight *= (1 + (100 - _concentration) / 50.0 + (100 - _enjoyment) / 100.0)
                              * Math.Max(0.1, 1 + (p.E + p.N - p.C - p.A) / 2.0)
                              * (1 + distToTeacher / 10.0)
                              * (1 + (100 - avgParams.ConcentrationAvg) / 100.0)
                              / (1 + 0.25 * (int)action.SeverityLevel);
                }
                else
                {
                    weight *= (0.1 + _concentration / 100.0) * (0.5 + p.C);
                }

                int done;
                if (_completed.TryGetValue(type, out done))
                    weight /= 1 + 0.5 * done;

                if (weight <= 0)
                    continue;

                candidates.Add(new KeyValuePair<Type, double>(type, weight));
                total += weight;
            }

            if (candidates.Count == 0)
                return null;

            var pick = random.NextDouble() * total;
            foreach (var candidate in candidates)
            {
                pick -= candidate.Value;
                if (pick < 0)
                    return candidate.Key;
            }
            return candidates[candidates.Count - 1].Key;
        }

        /// <summary>
        /// The current state, each value rounded to a whole number.
        /// </summary>
        public MindSnapshot GetSnapshot()
        {
            return new MindSnapshot
            {
                Concentration = (int)Math.Round(_concentration),
                Enjoyment = (int)Math.Round(_enjoyment),
                Knowledge = (int)Math.Round(_knowledge)
            };
        }

        /// <summary>
        /// Replaces the state with the snapshot's values, kept within 0 to 100.
        /// </summary>
        public void OverrideWith(MindSnapshot snapshot)
        {
            _concentration = Clamp(snapshot.Concentration);
            _enjoyment = Clamp(snapshot.Enjoyment);
            _knowledge = Clamp(snapshot.Knowledge);
        }

        /// <summary>
        /// Counts the completed action, so Decide picks the same type less often.
        /// </summary>
        public void ActionCompleted(StudentAction action)
        {
            int done;
            _completed.TryGetValue(action.GetType(), out done);
            _completed[action.GetType()] = done + 1;
        }

        /// <summary>
        /// Adds the changes to the state, kept within 0 to 100.
        /// </summary>
        internal void Change(float concentration, float enjoyment, float knowledge)
        {
            _concentration = Clamp(_concentration + concentration);
            _enjoyment = Clamp(_enjoyment + enjoyment);
            _knowledge = Clamp(_knowledge + knowledge);
        }

        private static float Clamp(float value)
        {
            return Math.Max(0f, Math.Min(100f, value));
        }
    }
}
