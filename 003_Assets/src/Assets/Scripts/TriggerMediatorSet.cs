/*
 * Groups mediators under one tuple id and fires only when all their checks pass on the same call.
 */
using System;
using System.Collections.Generic;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts
{
    public class TriggerMediatorSet
    {
        public Guid TupleId { get; private set; }
        public readonly List<TriggerMediator> TrigMedis;

		public bool Fired { get; set; }

        public TriggerMediatorSet(Guid tupleId, List<TriggerMediator> trigMedis)
        {
            TrigMedis = trigMedis;
            TupleId = tupleId;
        }

        public static TriggerMediatorSet CreateTimeTrigger(float time)
        {
            List<TriggerMediator> trigMedis = new List<TriggerMediator>();
            Guid tupleId = Guid.NewGuid();

            trigMedis.Add(new TimeTriggerMediator(new TimeTrigger { Id = Guid.NewGuid(), Time = time }));
            return new TriggerMediatorSet(tupleId, trigMedis);
        }

        public bool Check()
        {
            // TrueForAll stops at the first false, so later mediators are not called and their
            // countdowns do not advance on that call; an empty set returns true.
            return TrigMedis.TrueForAll(tm => tm.Check());
        }
    }
}
