/*
 * Contract for the classroom scene objects: it hands out desk, chair and window transforms and
 * fixed slots, and it supplies navigation waypoints for a classroom state. It renders board
 * textures and reports them through settable Action<Texture2D> callbacks. It also holds settable
 * references to the event manager, action factory and board manager.
 */
using System;
using UnityEngine;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Collections.Generic;
using ScenarioManagerLibrary.Enums;

namespace Assets.Scripts.Managers
{
    public interface IClassroomObjectsManager
    {
        Transform TeacherStart { get; }
        Vector3 PresentationSlot { get; }
        Vector3 CorridorSlot { get; }
        Vector3 ClassroomBack { get; }
        IEventManager EventManager { get; set; }
        IActionFactory ActionFactory { get; set; }
        IBoardManager BoardManager { get; set; }

        /// <summary>
        /// All seven desk lookups key on the same desk number.
        /// </summary>
        Transform GetChair(int deskNumber);
        Transform GetChairSitSlot(int deskNumber);
        Transform GetChairStandSlot(int deskNumber);
        Transform GetDesk(int deskNumber);
        Transform GetDeskSitPos(int deskNumber);
        Transform GetDeskStandPos(int deskNumber);
        Transform GetTableTop(int deskNumber);

        Transform GetClosestWindow(Transform avatarTransform);
        /// <summary>
        /// The state is nullable, so callers may pass null.
        /// </summary>
        List<Transform> GetWaypoints(ClassroomState? state);
        void RemoveUnusedSeats(int[] occupiedIds);

        void OnClassroomStateChanged(ClassroomChangeParams changeParams);
        List<Transform> UpdateWaypoints();
        void Update();
        /// <summary>
        /// Deserialize must read fields in the same order and types that Serialize writes them.
        /// </summary>
        void Serialize(PhotonStream stream);
        void Deserialize(PhotonStream stream);
        void RenderSmartBoardTexture();
        Action<Texture2D> OnSmartBoardTextureReady { get; set; }
        void RenderBlackBoardTexture();
        Action<Texture2D> OnBlackBoardTextureReady { get; set; }
    }
}
