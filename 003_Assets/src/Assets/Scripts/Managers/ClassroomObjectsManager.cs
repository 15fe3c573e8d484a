/*
 * Builds and tracks a classroom scene's student desks and chairs, along with its fixed anchor
 * points, per-layout waypoint lists, windows and board screens. The constructor reads named
 * children of the classroom object and spawns desks and chairs for the initial state. It then
 * sizes the arrays for received transforms to the spawned counts. Desks and chairs are looked up
 * by the number in the third underscore-separated part of their names, so the names set in
 * CreateDesksAndChairs must keep that form. Serialize and Deserialize exchange transforms over
 * Photon, and Update eases local objects toward the last received values. EventManager must be set
 * before a layout change, and BoardManager before rendering a board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ScenarioManagerLibrary.Enums;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Managers
{
    public class ClassroomObjectsManager : IClassroomObjectsManager
    {
        public Bounds SpecBounds { get; private set; }

        /// <summary>
        /// Both lists are filled in creation order, and names carry 1-based numbers.
        /// RemoveUnusedSeats drops the chair and the desk at the same index together.
        /// </summary>
        private readonly List<Transform>
            _chairs = new List<Transform>(),
            _desks = new List<Transform>();

        public Vector3 PresentationSlot { get; private set; }
        public Vector3 CorridorSlot { get; private set; }
        public Vector3 ClassroomBack { get; private set; }
        /// <summary>
        /// A layout state gets an entry only when its waypoint child exists under the classroom
        /// object.
        /// </summary>
        private readonly Dictionary<ClassroomState, List<Transform>> _waypoints =
            new Dictionary<ClassroomState, List<Transform>>();


        public ClassroomObjectsManager(Classroom classroom, GameObject classGO, Dictionary<int, NpcAvatar> npcs)
        {
            _classroom = classroom;
            _npcAvatars = npcs;

            // Windows are collected from the whole scene by tag, not only from under the classroom
            // object.
            _windows = GameObject.FindGameObjectsWithTag("Window").Select(x => x.transform).ToList();
            
            // This line and the three slot lines below dereference their Find results, so a
            // missing child makes the constructor throw. TeacherStart can end up null without
            // throwing.
            SpecBounds = classGO.transform.Find("SpecBounds").GetComponent<BoxCollider>().bounds;

            TeacherStart = classGO.transform.Find("TeacherStart");

            PresentationSlot = classGO.transform.Find("PresentationSlot").position;
            CorridorSlot = classGO.transform.Find("CorridorSlot").position;
            ClassroomBack = classGO.transform.Find("ClassroomBack").position;

            // The smart board's world position is the origin for every desk and seat offset in the
            // layout configs.
            _smartBoard = GameObject.Find("Akilli_Tahta").transform;
            _smartBoardSpecScreen = _smartBoard.Find("ekran2/SpecSmartBoardScreen").gameObject;
            _blackBoardSpecScreen = _smartBoard.Find("ekran1/SpecBlackBoardScreen").gameObject;
            
            // waypoints
            Transform waypoints = classGO.transform.Find("Waypoints_Lecture");
            if (waypoints)
            {
                _waypoints.Add(ClassroomState.Standart, new List<Transform>());
                // Waypoints keep the child order of the hierarchy.
                foreach (Transform variable in waypoints)
                {
                    _waypoints[ClassroomState.Standart].Add(variable);
                }
            }
            waypoints = classGO.transform.Find("Waypoints_GroupWork");
            if (waypoints)
            {
                _waypoints.Add(ClassroomState.StudyGroup, new List<Transform>());
                foreach (Transform variable in waypoints)
                {
                    _waypoints[ClassroomState.StudyGroup].Add(variable);
                }
            }
            waypoints = classGO.transform.Find("Waypoints_UShape");
            if (waypoints)
            {
                _waypoints.Add(ClassroomState.UShape, new List<Transform>());
                foreach (Transform variable in waypoints)
                {
                    _waypoints[ClassroomState.UShape].Add(variable);
                }
            }
            waypoints = classGO.transform.Find("Waypoints_OShape");
            if (waypoints)
            {
                _waypoints.Add(ClassroomState.OShape, new List<Transform>());
                foreach (Transform variable in waypoints)
                {
                    _waypoints[ClassroomState.OShape].Add(variable);
                }
            }

            CreateDesksAndChairs(classGO);
            // The arrays are sized after spawning, so index i matches chair or desk i. They keep
            // this length after RemoveUnusedSeats and hold default values until the first
            // Deserialize.
            _lastRecvdChairPositions = new Vector3[_chairs.Count];
            _lastRecvdChairRotations = new Quaternion[_chairs.Count];
            _lastRecvdDeskPositions = new Vector3[_desks.Count];
            _lastRecvdDeskRotations = new Quaternion[_desks.Count];
        }

        private void CreateDesksAndChairs(GameObject classGo)
        {
            // First throws if no configured state has the initial state's Id. The current state is
            // set here so later waypoint lookups match the spawned layout.
            var config = _classroom.Visual.ClassRoomStates.First(x => x.Id == _classroom.InitialState);
            _classroom.CurrentState = _classroom.InitialState;

            Transform deskParent = classGo.transform.Find("ogr_masalari");
            for (int i = 0; i < config.DeskLocations.Count; i++)
            {
                DeskLocation location = config.DeskLocations[i];
                GameObject desk = Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.StudentDesk));
                desk.transform.SetParent(deskParent);
                // Config positions are offsets from the board. For example, PosX 2 with the board
                // at x 10 places the desk at x 12.
                desk.transform.position = new Vector3(location.PosX, location.PosY, location.PosZ) + _smartBoard.position;
                desk.transform.eulerAngles = new Vector3(location.RotX, location.RotY, location.RotZ);
                // The numbered name is the lookup key. For example, "ogr_masalari_3" splits to
                // "3", and 3 − 1 gives desk number 2.
                desk.transform.name = "ogr_masalari_" + (i + 1);
                _desks.Add(desk.transform);

                // The integer Random.Range excludes its upper bound, so each desk gets a prop
                // variant from "1" to "10".
                GameObject deskProp = Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.DeskProps, UnityEngine.Random.Range(1, 11).ToString()));
                deskProp.transform.SetParent(desk.transform);
                deskProp.transform.localPosition = new Vector3(0, -0.025f, 0);
                deskProp.transform.localEulerAngles = Vector3.zero;
            }

            Transform chairParent = classGo.transform.Find("ogr_sandalyeleri");
            for (int i = 0; i < config.SeatLocations.Count; i++)
            {
                SeatLocation location = config.SeatLocations[i];
                GameObject chair = Object.Instantiate(KarmaResources.Load<GameObject>(PrefabType.StudentChair));
                chair.transform.SetParent(chairParent);
                chair.transform.position = new Vector3(location.PosX, location.PosY, location.PosZ) + _smartBoard.position;
                chair.transform.eulerAngles = new Vector3(location.RotX, location.RotY, location.RotZ);
                chair.transform.name = "ogr_sandalyeleri_" + (i + 1);
                _chairs.Add(chair.transform);
            }
        }

        /// <summary>
        /// occupiedIds are zero-based indices into the current lists. DestroyImmediate makes the
        /// destroyed transforms compare equal to null at once, which the RemoveAll calls below rely
        /// on. Survivors keep their original numbered names, so number lookups still work after the
        /// lists shrink.
        /// </summary>
        public void RemoveUnusedSeats(int[] occupiedIds)
        {
            int n = _chairs.Count;
            for (int i = 0; i < n; i++)
            {
                if (!occupiedIds.Contains(i))
                {
                    Object.DestroyImmediate(_chairs[i].gameObject);
                    Object.DestroyImmediate(_desks[i].gameObject);
                }
            }

            _chairs.RemoveAll(x => x == null);
            _desks.RemoveAll(x => x == null);
        }

        public Transform GetChair(int deskNumber)
        {
            // Returns null when no chair has that number. A name whose third part is not an
            // integer makes int.Parse throw.
            return _chairs.Find(xfrm => int.Parse(xfrm.name.Split('_')[2]) - 1 == deskNumber);
        }

        public List<Transform> UpdateWaypoints()
        {
            // CurrentState is stored as an int and converted through its string form. For example,
            // 2 becomes "2", which parses to the enum value 2.
            var classroomState = (ClassroomState?)Enum.Parse(typeof(ClassroomState), _classroom.CurrentState.ToString());
            return GetWaypoints(classroomState);
        }

        public Transform GetChairSitSlot(int deskNumber)
        {
            return GetChair(deskNumber).Find("ChairSitSlot");
        }

        public Transform GetChairStandSlot(int deskNumber)
        {
            return GetChair(deskNumber).Find("ChairStandSlot");
        }

        public Transform GetDesk(int deskNumber)
        {
            return _desks.Find(xfrm => int.Parse(xfrm.name.Split('_')[2]) - 1 == deskNumber);
        }

        public Transform GetDeskSitPos(int deskNumber)
        {
            return GetDesk(deskNumber).Find("ChairSitPosSlot_1");
        }

        public Transform GetDeskStandPos(int deskNumber)
        {
            return GetDesk(deskNumber).Find("ChairStandPosSlot_1");
        }

        public Transform GetTableTop(int deskNumber)
        {
            return GetDesk(deskNumber).Find("DeskSlot_01");
        }

        public Transform GetClosestWindow(Transform avatarTransform)
        {
            // Keeps whichever window is nearer to the avatar, and on a tie keeps the earlier one.
            // Aggregate throws when no tagged window exists.
            return _windows.Aggregate((curMin, x) => Vector3.Distance(x.transform.position, avatarTransform.position) < Vector3.Distance(curMin.transform.position, avatarTransform.position) ? x : curMin);
        }

        public List<Transform> GetWaypoints(ClassroomState? state)
        {
            // A null state returns null. A state with no waypoint entry makes the dictionary
            // indexer throw.
            return state == null ? null : _waypoints[state.Value];
        }

        /// <summary>
        /// This class is not a MonoBehaviour, so whoever owns it must call Update each frame. Index
        /// i pairs the local i-th object with the sender's i-th transform.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < _chairs.Count; i++)
            {
                Transform t = _chairs[i];
                SyncTransform(t, _lastRecvdChairPositions[i], _lastRecvdChairRotations[i]);
            }

            for (int i = 0; i < _desks.Count; i++)
            {
                Transform t = _desks[i];
                SyncTransform(t, _lastRecvdDeskPositions[i], _lastRecvdDeskRotations[i]);
            }
        }

        private void SyncTransform(Transform tr, Vector3 remotePos, Quaternion remoteRot)
        {
            // Gaps over 1 unit snap. Smaller gaps close by a DeltaTime × 5 fraction each call; at
            // 60 fps that is about 8% of the remaining distance.
            if (Vector3.Distance(tr.position, remotePos) > 1f)
            {
                tr.position = remotePos;
            }
            else
            {
                tr.position = Vector3.Lerp(tr.position, remotePos, KarmaTime.DeltaTime * 5f);
            }

            // Rotation snaps when more than 3 degrees off, otherwise it eases at the same rate as
            // position.
            if (Quaternion.Angle(tr.rotation, remoteRot) > 3f)
            {
                tr.rotation = remoteRot;
            }
            else
            {
                tr.rotation = Quaternion.Slerp(tr.rotation, remoteRot, KarmaTime.DeltaTime * 5f);
            }
        }

        private readonly Classroom _classroom;
        /// <summary>
        /// Used only to reposition student avatars when switching to the study-group layout.
        /// </summary>
        private readonly Dictionary<int, NpcAvatar> _npcAvatars;
        private readonly Vector3[] _lastRecvdChairPositions;
        private readonly Quaternion[] _lastRecvdChairRotations;

        private readonly Vector3[] _lastRecvdDeskPositions;
        private readonly Quaternion[] _lastRecvdDeskRotations;

        /// <summary>
        /// Must be set before OnClassroomStateChanged, which calls InitNavigation on it.
        /// </summary>
        public IEventManager EventManager { get; set; }
        public IActionFactory ActionFactory { get; set; }
        public IBoardManager BoardManager { get; set; }
        public Transform TeacherStart { get; private set; }

        private readonly Transform _smartBoard;
        private readonly GameObject _smartBoardSpecScreen;
        private readonly GameObject _blackBoardSpecScreen;

        public Action<Texture2D> OnSmartBoardTextureReady { get; set; }
        public Action<Texture2D> OnBlackBoardTextureReady { get; set; }

        /// <summary>
        /// Reading Renderer.material gives this renderer its own material instance, so the screen
        /// texture change stays local to this screen.
        /// </summary>
        public Texture2D SmartBoardScreen
        {
            get { return (Texture2D)_smartBoardSpecScreen.GetComponent<Renderer>().material.mainTexture; }
            set { _smartBoardSpecScreen.GetComponent<Renderer>().material.mainTexture = value; }
        }

        public Texture2D BlackBoardScreen
        {
            get { return (Texture2D)_blackBoardSpecScreen.GetComponent<Renderer>().material.mainTexture; }
            set { _blackBoardSpecScreen.GetComponent<Renderer>().material.mainTexture = value; }
        }

        private readonly List<Transform> _windows;

        /// <summary>
        /// Coroutines run through CoroutineStarter because this class has no MonoBehaviour of its
        /// own. OnSmartBoardTextureReady must be assigned, because it is invoked once BoardManager
        /// finishes building the texture.
        /// </summary>
        public void RenderSmartBoardTexture()
        {
            CoroutineStarter.StartCoroutine(GetSmartBoardTextureCoroutine());
        }

        private IEnumerator GetSmartBoardTextureCoroutine()
        {
            yield return BoardManager.CreateSmartBoardTexture();
            OnSmartBoardTextureReady(BoardManager.SmartBoardTexture);
        }
        
        /// <summary>
        /// Mirrors the smart-board path, but for the blackboard texture and its callback.
        /// </summary>
        public void RenderBlackBoardTexture()
        {
            CoroutineStarter.StartCoroutine(GetBlackBoardTextureCoroutine());
        }

        private IEnumerator GetBlackBoardTextureCoroutine()
        {
            yield return BoardManager.CreateBlackBoardTexture();
            OnBlackBoardTextureReady(BoardManager.BlackBoardTexture);
        }

        /// <summary>
        /// Only the layout state is acted on here. A null state leaves everything unchanged, and
        /// BoardTextureName is not read.
        /// </summary>
        public void OnClassroomStateChanged(ClassroomChangeParams changeParams)
        {
            if (changeParams.ClasroomState != null)
            {
                // First throws if no configured state matches. Each desk index i must have a
                // DeskLocations entry, so after seats are removed, remaining desk i takes location
                // i rather than its original number's location.
                var config = _classroom.Visual.ClassRoomStates.First(x => x.Id == (int)changeParams.ClasroomState.Value);
                _classroom.CurrentState = (int)changeParams.ClasroomState.Value;
                
                for (int i = 0; i < _desks.Count; i++)
                {
                    _desks[i].position = new Vector3
                    {
                        x = config.DeskLocations[i].PosX,
                        y = config.DeskLocations[i].PosY,
                        z = config.DeskLocations[i].PosZ
                    } + _smartBoard.position;
                    _desks[i].eulerAngles = new Vector3
                    {
                        x = config.DeskLocations[i].RotX,
                        y = config.DeskLocations[i].RotY,
                        z = config.DeskLocations[i].RotZ
                    };
                    // The chair is paired by its matching number suffix. The desk is moved first
                    // so that its sit slot already reflects the new spot when the chair is placed
                    // there.
                    Transform chair = _chairs.Find(x => x.name.Split('_')[2] == _desks[i].name.Split('_')[2]);
                    chair.position = GetDeskSitPos(int.Parse(_desks[i].name.Split('_')[2]) - 1).position;
                    chair.rotation = _desks[i].rotation;
                }
                
                // Student avatars inside the Specialization volume are snapped onto their chair
                // sit slot and given the stand slot's rotation.
                if (changeParams.ClasroomState == ClassroomState.StudyGroup)
                {
                    foreach (StudentAvatar npcAvatar in _npcAvatars.Values.Where(av => av is StudentAvatar && ((StudentAvatar)av).IsInVolume(Placement.Specialization)))
                    {
                        npcAvatar.transform.position = npcAvatar.PersonalEnvironment.ChairSitSlot.position;
                        npcAvatar.transform.rotation = npcAvatar.PersonalEnvironment.ChairStandSlot.rotation;
                    }
                }

                // Navigation is rebuilt from the new layout's waypoints, so that state needs a
                // waypoint entry.
                EventManager.InitNavigation(GetWaypoints(changeParams.ClasroomState));
            }
        }

        /// <summary>
        /// Wire order is: chair count, then a position and rotation per chair, then desk count and
        /// desk pairs. Deserialize reads in exactly this order.
        /// </summary>
        public void Serialize(PhotonStream stream)
        {
            stream.SendNext(_chairs.Count);
            foreach (var chair in _chairs)
            {
                stream.SendNext(chair.position);
                stream.SendNext(chair.rotation);
            }

            stream.SendNext(_desks.Count);
            foreach (var desk in _desks)
            {
                stream.SendNext(desk.position);
                stream.SendNext(desk.rotation);
            }
        }

        public void Deserialize(PhotonStream stream)
        {
            // Every sent pair is read even beyond the local array length, which keeps the stream
            // aligned for the desk section. Extra entries are discarded.
            int seatsNum = (int)stream.ReceiveNext();
            for (int i = 0; i < seatsNum; i++)
            {
                Vector3 position = (Vector3)stream.ReceiveNext();
                Quaternion rotation = (Quaternion)stream.ReceiveNext();
                if (i < _lastRecvdChairPositions.Length)
                {
                    _lastRecvdChairPositions[i] = position;
                    _lastRecvdChairRotations[i] = rotation;
                }
            }

            int desksNum = (int)stream.ReceiveNext();
            for (int i = 0; i < desksNum; i++)
            {
                Vector3 position = (Vector3)stream.ReceiveNext();
                Quaternion rotation = (Quaternion)stream.ReceiveNext();
                if (i < _lastRecvdDeskPositions.Length)
                {
                    _lastRecvdDeskPositions[i] = position;
                    _lastRecvdDeskRotations[i] = rotation;
                }
            }
        }
    }
}
