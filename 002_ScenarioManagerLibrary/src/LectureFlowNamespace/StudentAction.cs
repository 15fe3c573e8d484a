/*
 * Abstract base for student actions: adds a tick range serialized only when set, a DealedState
 * kept out of XML, a copy constructor for subclasses, and a cached reflection list of subtypes.
 */
using ScenarioEnvironmentNamespace = global::ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System;
using System.Linq;
using System.Xml.Serialization;
using LocalizationNamespace = global::ScenarioManagerLibrary.LocalizationNamespace;    namespace ScenarioManagerLibrary
{
    namespace LectureFlowNamespace
    {
        /// ExecutionGroup Behaviour
        public abstract class StudentAction : BaseAction
        {
            static Type[] types;
            public static new Type[] Types
            {
                get
                {
                    // Filled on first access from the assemblies then loaded and reused
                    // afterwards; it includes abstract subtypes but not StudentAction itself.
                    if (types == null)
                    {
                        types = AppDomain.CurrentDomain.GetAssemblies()
                               .SelectMany(lAssembly => lAssembly.GetTypes())
                               .Where(a => typeof(StudentAction).IsAssignableFrom(a) && a != typeof(StudentAction))
                               .Select(a => a).ToArray();
                    }
                    return types;
                }
            }

            
            public float TickMin { get; set; }
            /// <summary>
            /// XmlSerializer honours ShouldSerialize methods: TickMin 0 and TickMax 2 writes both
            /// ticks, while 0 and 0 writes neither.
            /// </summary>
            public bool ShouldSerializeTickMin() { return TickMin != 0 || TickMax != 0; }
            public float TickMax { get; set; }
            public bool ShouldSerializeTickMax() { return TickMin != 0 || TickMax != 0; }
            [XmlIgnore]
            public ActionDealedState DealedState { get; set; }

            protected StudentAction()
            {
            }

            protected StudentAction(StudentAction other)
                : base(other)
            {
                TickMin = other.TickMin;
                TickMax = other.TickMax;
            }

            public override bool IsEqual(BaseAction arg)
            {
                // The cast runs only when base.IsEqual is true; DealedState is added to the
                // comparison.
                return (base.IsEqual(arg)) && (arg as StudentAction).DealedState == DealedState;
            }

        }
    }
}
