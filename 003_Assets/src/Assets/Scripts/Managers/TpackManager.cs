/*
 * Records applied items by name and time in two static lists, successful and failed, which Init
 * empties. AppliedTpack pairs a name with a time, and a plain string converts to one stamped with
 * KarmaTime.Time at the moment of conversion.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public static class TpackManager
    {
        public struct AppliedTpack
        {
            public readonly string tpack;
            public readonly float time;

            public AppliedTpack(string tpack, float time)
            {
                this.tpack = tpack;
                this.time = time;
            }

            public AppliedTpack(string tpack)
            {
                this.tpack = tpack;
                this.time = KarmaTime.Time;
            }

            public static implicit operator AppliedTpack(string tpack)
            {
                return new AppliedTpack(tpack, KarmaTime.Time);
            }

            /// <summary>
            /// The homework pack, timed when read.
            /// </summary>
            public static AppliedTpack PK17 { get { return "PK17"; } }
        }

        public static List<AppliedTpack> SuccessfulTpacks = new List<AppliedTpack>();
        public static List<AppliedTpack> FailedTpacks = new List<AppliedTpack>();

        /// <summary>
        /// Clears both lists; because they are static, entries otherwise carry over between uses.
        /// </summary>
        public static void Init()
        {
            SuccessfulTpacks.Clear();
            FailedTpacks.Clear();
        }

    }
}
