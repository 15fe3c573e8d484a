/*
 * Relays a game-speed change: on start it reads the speed from the wrapped GameSpeedChange action,
 * stores it and passes it to the interface manager, while the empty Completing and the non-calling
 * Starting skip the base logic.
 */
using ScenarioManagerLibrary.LectureFlowNamespace;
using UnityEngine;

namespace Assets.Scripts.Actions
{
    public class GameSpeedChangeExecutable : ExecutableAction
    {
        public GameSpeedChangeExecutable()
        {

        }

        public float GameSpeed { get; set; }

        public override void Starting()
        {
            GameSpeed = this.ActionAs<GameSpeedChange>().GameSpeed;

            KarmaManagers.InterfaceManager.OnGameSpeedChanged(GameSpeed);
        }

        public override void Completing()
        {
        }
    }
}
