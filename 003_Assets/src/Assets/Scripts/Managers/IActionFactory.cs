/*
 * Builds ExecutableAction instances from a BaseAction type or template for an actor, with an
 * optional single target or target list. It also expands a parent into a sequence and exposes the
 * template list and scenario resources.
 */
using Assets.Scripts.Actions;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Assets.Scripts.Managers
{
    public interface IActionFactory
    {
        ScenarioResources ResourcesHolder { get; }
        List<BaseAction> Actions { get; }
        ExecutableAction CreateAction(Type baseActionType,
            Avatar actor, Avatar target = null, List<Avatar> targets = null);
        ExecutableAction CreateAction(BaseAction templateAction,
            Avatar actor, Avatar target = null, List<Avatar> targets = null);
        List<ExecutableAction> GetSequence(ExecutableAction parentExec, TeacherAvatar teacher = null);
    }
}
