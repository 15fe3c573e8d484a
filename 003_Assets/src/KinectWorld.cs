/*
 * Kinect flavour of World. Init pulls configuration and game state from InterLevelData and builds
 * the scene. It creates the managers, storing each on this world and, for most, on KarmaManagers,
 * then wires ClassroomObjectsManager and event handlers. InstantiatePlayer spawns a networked
 * Kinect avatar, registers it with the scene's KinectManager and places a local camera rig above
 * it. Update starts the scenario on Space, advances GameTime and ticks EventManager until GameTime
 * passes MaxGameTime. It then calls OnLectureEnd, which marks the scenario finished, notifies
 * other clients when teaching, leaves the room and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.Video;
using Assets.Scripts;

/// <summary>
/// The link between world and scenario
/// </summary>
public class KinectWorld : World
{
	#region Initialization

	/// <summary>
	/// Initializes a new instance of the <see cref="KinectWorld"/> class.
	/// </summary>
	public KinectWorld() { }

	public override void Init()
	{
		// Get application configuration
		PhotonView = gameObject.GetPhotonView();

		// Only used below for the chat player name; UnityGameState supplies MaxGameTime for both
		// the scenario length and the end-of-lecture check in Update.
		ApplicationConfig appConfig = InterLevelData.AppConfig;
		UnityGameState = InterLevelData.UnityGameState;

		KarmaTime.ScenarioLength = UnityGameState.MaxGameTime;

		// Creates the scene
		CreateScene();

		// Managers initializations
		ActionFactory = KarmaManagers.ActionFactory = new global::Assets.Scripts.Managers.ActionFactory();
		// The null interface manager is still subscribed to at the end of Init; the Space key in
		// Update offers another way to start.
		InterfaceManager = KarmaManagers.InterfaceManager = new global::Assets.Scripts.Managers.NullInterfaceManager();
		AudioManager = global::AudioManager.Instance;

		ChatRelay = KarmaManagers.ChatRelay = gameObject.AddComponent<global::Assets.Scripts.Managers.ChatRelay>();
		ChatRelay.PlayerName = appConfig.UserInfo.Name;

		EventManager = KarmaManagers.EventManager = new global::Assets.Scripts.Managers.EventManager();
		BoardManager = KarmaManagers.BoardManager = new global::Assets.Scripts.Managers.BoardManager();

		NetworkActionRegistrar = gameObject.AddComponent<global::Assets.Scripts.NetworkActionRegistrar>();

		// ClassroomObjectsManager gets the same instances that were registered on KarmaManagers,
		// so both see one shared state.
		ClassroomObjectsManager.ActionFactory = ActionFactory;
		ClassroomObjectsManager.EventManager = EventManager;
		ClassroomObjectsManager.BoardManager = BoardManager;

		ClassroomObjectsManager.OnSmartBoardTextureReady += SendSmartBoardTexture;
		ClassroomObjectsManager.OnBlackBoardTextureReady += SendBlackBoardTexture;

		EventManager.OnShowLecture += OnShowLecture;
		EventManager.QuitGame += QuitGame;
		EventManager.ClassParamsUpdated += OnClassParamsUpdated;

		// Kinect specific code
		InterfaceManager.ScenarioStartClicked += OnScenarioStartClicked;

		// When offline the specs are marked ready immediately; when connected this flag is left
		// unchanged here.
		if (!KarmaNetwork.IsConnected) 
		{
			IsSpecsReady = true;
		}
	}

	/// <summary>
	/// Instantiates the player avatar
	/// </summary>
	/// <param name="spawnSlot">The spawn slot where the player avatar will be instantiated</param>
	/// <returns>The new instance of the player avatar</returns>
	protected override GameObject InstantiatePlayer(GameObject spawnSlot)
	{
		// The camera rig is created locally with Instantiate, while the avatar below goes through
		// KarmaNetwork so other clients see it.
		GameObject multipleCamera = Instantiate(KarmaResources.Load<GameObject>(PrefabType.MultipleCameras));

		GameObject obj = KarmaNetwork.Instantiate(global::Assets.Scripts.KarmaResources.GetPath(PrefabType.KinectAvatar), spawnSlot.transform.position, Quaternion.identity);
		obj.GetComponent<AvatarController>().offsetNode = spawnSlot;

		// Requires a KinectManager in the scene; without one FindObjectOfType returns null and
		// this line throws.
		FindObjectOfType<global::KinectManager>().avatarControllers.Add(obj.GetComponent<AvatarController>());

		// Puts the camera rig 2 units above the spawn slot.
		multipleCamera.transform.position = spawnSlot.transform.position + Vector3.up * 2;

		return obj;
	}

	#endregion

	#region Update

	protected override void Update()
	{
		// Scenario on start
		if (Input.GetKeyDown(KeyCode.Space) && !IsLectureStarted)
		{
			// Space only starts the scenario while the lecture has not started.
			OnScenarioStartClicked();
		}

		// Skip to end
		if (Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.O))
		{
			// Left Alt plus O pushes GameTime past the limit. DeltaTime is added after it, so the
			// check below ends the lecture in this same frame.
			GameTime = UnityGameState.MaxGameTime + 1;
		}

		// Runs every frame, even after the lecture is done; only the manager update and end check
		// are gated.
		GameTime += KarmaTime.DeltaTime;

		if (!IsLectureDone)
		{
			// Update all managers
			EventManager.Update();

			// Strictly greater, so with MaxGameTime 600 the lecture ends on the first frame after
			// GameTime exceeds 600.
			if (GameTime > UnityGameState.MaxGameTime)
			{
				Debug.Log("lecture done");

				OnLectureEnd();
			}
		}
	}

	#endregion

	#region Physics

	/// <summary>
	/// Empty override, so the base class FixedUpdate body does not run for this world.
	/// </summary>
	protected override void FixedUpdate()
	{

	}

	#endregion

	#region Quit

	protected override void OnLectureEnd()
	{
		// Restores the default cursor before leaving the scene.
		Cursor.SetCursor(null, Vector2.zero, CursorMode.ForceSoftware);

		// Keyed by scenario name so the menu can read this scenario's state back as an int.
		PlayerPrefs.SetInt(UnityGameState.Scenario.Name, (int)ScenarioState.Finished);

		OnGamePaused();

		if (KarmaNetwork.IsTeacher)
		{
			// OthersBuffered keeps the RPC in the Photon room buffer, so players who join later
			// also receive it.
			PhotonView.RPC("OnLectureEnd", PhotonTargets.OthersBuffered, new LectureResult());
		}

		if (KarmaNetwork.IsConnected)
		{
			PhotonNetwork.LeaveRoom();
		}

		// The menu is loaded in every case, after the room has been left when connected.
		KarmaNetwork.LoadLevel("MainMenuScene");
	}

	#endregion
}
