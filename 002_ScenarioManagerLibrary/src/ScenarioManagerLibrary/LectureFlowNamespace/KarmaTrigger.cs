/*
 * Base type for every trigger kind: each instance gets a fresh Guid Id and a Time of -1. The
 * static Types list finds its subclasses by reflection.
 */
using ScenarioManagerLibrary.CommonNamespace;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class KarmaTrigger
    {
        /// <summary>
        /// XmlIgnore keeps Id out of the saved XML, so a loaded trigger gets a new Guid from the
        /// constructor.
        /// </summary>
        [XmlIgnore]
        public Guid Id { get; set; }
        [Editor]
        public float Time { get; set; }

        private static Type[] types;
        public static Type[] Types
        {
            get
            {
                // The scan runs once and is cached; assemblies loaded after the first call are
                // never scanned.
                if (types == null)
                {
                    types =
                        AppDomain.CurrentDomain.GetAssemblies().SelectMany(lAssembly => lAssembly.GetTypes(), (lAssembly, lType) => new { lAssembly, lType })
                            .Where(a => typeof (KarmaTrigger).IsAssignableFrom(a.lType) && a.lType != typeof (KarmaTrigger)).Select(a => a.lType).ToArray();
                }
                return types;
            }
        }

        public KarmaTrigger()
        {
            Id = System.Guid.NewGuid();
            Time = -1;
        }
    }
}
