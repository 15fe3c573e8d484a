/*
 * Records executed actions in the order they were added, each with the time it was given, in two
 * parallel lists. The entry at index i of each list belongs together, and only Add appends to
 * them. The query methods search the action list by predicate or by type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace Assets.Scripts
{
    /*
     *  Stores lists of executed actions and associated time of execution.
     */

    public class History
    {
    private readonly List<ExecutableAction> _actions = new List<ExecutableAction>();
    private readonly List<float> _times = new List<float>();

    public void Add(ExecutableAction exAc, int time)
    {
        _actions.Add(exAc);
        _times.Add(time);
    }

    public float GetTime(ExecutableAction action)
    {
        // Uses the first occurrence, so an action added twice reports its first time; an action
        // never added gives index -1 and the indexer throws.
        return _times[_actions.IndexOf(action)];
    }

    public ExecutableAction FindFirst(Func<ExecutableAction, bool> predicate)
    {
        return _actions.FirstOrDefault(predicate);
    }

    public ExecutableAction FindLast(Func<ExecutableAction, bool> predicate)
    {
        return _actions.LastOrDefault(predicate);
    }

    public bool Exists(Func<ExecutableAction, bool> predicate)
    {
        return _actions.Any(predicate);
    }

    /*
     * @return Copy of the history of actions.
     */
    public List<ExecutableAction> GetActions()
    {
        // Returns a new list, so changing it leaves the history untouched.
        return _actions.ToList();
    }

    public ExecutableAction GetActionOfType<T>() where T : BaseAction
    {
        // Compares the wrapped BaseAction's runtime type against T, which is constrained to
        // BaseAction.
        return _actions.FirstOrDefault(x => x.Action.GetType() == typeof(T));
    }

    public int GetActionTypeCount(Type type)
    {
        return _actions.Count(x => x.Action.GetType() == type);
    }

    public bool HasActionOfType<T>() where T : ExecutableAction
    {
        // Unlike GetActionOfType, this tests the executable wrapper itself with "is", so
        // subclasses of T also match.
        return _actions.Any(x => x is T);
    }

        public bool IsEmpty()
        {
            return _actions.Count == 0;
        }

        public ExecutableAction GetLastAction()
        {
            // Returns null when the history is empty.
            return _actions.LastOrDefault();
        }

        public List<BaseAction> GetBaseActions()
        {
            return _actions.Select(x => x.Action).ToList();
        }
    }
}
