/*
 * Serves as the abstract base for teacher actions, adding a cooldown range and a reflection-built
 * list of its subclass types. Types scans the loaded assemblies on first access and caches the
 * array. Subclasses go through the protected constructors, which either set ActorId to -1 or copy
 * the cooldowns from another action.
 */
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System;
using System.Linq;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public abstract class TeacherAction : BaseAction
    {
        private static Type[] types;
        public static Type[] Types
        {
            get
            {
                // The array is filled once, so assemblies loaded after the first call are not
                // scanned. Subclasses of TeacherLecture stay in the list; only TeacherAction and
                // TeacherLecture themselves are dropped.
                if (TeacherAction.types == null)
                {
                    TeacherAction.types = (from a in AppDomain.CurrentDomain.GetAssemblies().SelectMany((System.Reflection.Assembly lAssembly) => lAssembly.GetTypes(), (System.Reflection.Assembly lAssembly, Type lType) => new
                    {
                        lAssembly = lAssembly,
                        lType = lType
                    })
                                                        where typeof(TeacherAction).IsAssignableFrom(a.lType) && a.lType != typeof(TeacherAction) && a.lType != typeof(TeacherLecture)
                                                        select a.lType).ToArray<Type>();
                }
                return TeacherAction.types;
            }
        }

        public float CooldownMin
        {
            get;
            set;
        }

        /// <summary>
        /// The cooldowns are written as a pair: Min 0 and Max 2.5 writes both, while 0 and 0 writes
        /// neither.
        /// </summary>
        public bool ShouldSerializeCooldownMin() { return (CooldownMin != 0f || CooldownMax != 0f); }

        public float CooldownMax
        {
            get;
            set;
        }

        public bool ShouldSerializeCooldownMax() { return (CooldownMin != 0f || CooldownMax != 0f); }

        protected TeacherAction()
        {
            ActorId = -1;
        }

        protected TeacherAction(TeacherAction other)
            : base(other)
        {
            CooldownMin = other.CooldownMin;
            CooldownMax = other.CooldownMax;
        }

    }
}
