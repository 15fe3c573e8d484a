/*
 * Holds one flow unit: a new Guid per instance, the trigger set that gates it, and its
 * executables, created with exactly one. Executable returns the first executable, or null if the
 * list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.LectureFlowNamespace;
using TeacherParams = ScenarioManagerLibrary.ScenarioEnvironmentNamespace.TeacherParams;

namespace Assets.Scripts.Managers
{
    public class FlowEntry
    {
        public FlowEntry(TriggerMediatorSet mediatorSet, ExecutableAction ac)
        {
            Id = Guid.NewGuid();
            TriggerMediatorSet = mediatorSet;
            Executables = new List<ExecutableAction> { ac };
        }
        public Guid Id { get; private set; }
        public TriggerMediatorSet TriggerMediatorSet { get; set; }
        public ExecutableAction Executable { get { return Executables.Any() ? Executables[0] : null; } }
        public List<ExecutableAction> Executables { get; set; }
    }
}
