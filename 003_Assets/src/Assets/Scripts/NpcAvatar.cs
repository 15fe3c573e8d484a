/*
 * An avatar whose IsEnabled reads and writes the component's enabled flag, so turning it off stops
 * Unity calling its per-frame methods.
 */
using System;
using Assets.Scripts.Actions;
using ScenarioManagerLibrary;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Scripts
{
    public class NpcAvatar : Avatar
    {
        public override bool IsEnabled { get => enabled;
            set => enabled = value;
        }
    }
}
