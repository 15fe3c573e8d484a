/*
 * Plays one-off and looping sounds through a pool of AudioSource child objects owned by a single
 * persistent AudioManager, and tracks avatars that carry their own AudioSource separately. Callers
 * get an AudioPlayer handle that stays bound to one pooled Player only while that Player's owner
 * is unchanged. Volume is the master level times a per-tag level, and each Player's tag also
 * selects it for PauseAll, ResumeAll, StopAll and FadeOutAndStopAll. Pitch follows the game time
 * scale for time-dependent players. The master level and the AUDIO_LESSON_METHOD level are kept in
 * PlayerPrefs.
 */
using Assets.Scripts;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Avatar = Assets.Scripts.Avatar;

/// <summary>
/// Plays 2D and 3D sound effects through a pool of audio sources.
/// Handles pausing, resuming, stopping and volume levels of sounds by tag.
/// </summary>
public class AudioManager : MonoBehaviour
{
	private static AudioManager _instance;
	public static AudioManager Instance { get { return _instance; } }

	void Awake()
	{
		// The first instance becomes the singleton and survives scene loads; a later duplicate
		// destroys only this component, not its GameObject.
		if(_instance==null)
		{
		
			_instance = this;
			DontDestroyOnLoad(gameObject);
			// Stored levels are read before any player exists, so every later AdjustVolume call
			// sees them.
			m_masterAudioLevel = PlayerPrefs.GetFloat("MasterAudio", 1f);
			m_audioLevels[AUDIO_LESSON_METHOD] = PlayerPrefs.GetFloat("LessonMethodsAudio", 1f);
			// Puts one idle 2D player in the pool up front; its return value is not needed.
			GetPlayer2D();
			// A runtime Mesh serves as a non-null shared owner for the "Simple" sounds, so
			// Player.Play does not skip them and OnSceneChanged does not stop them.
			simpleAudioPlayerOwner = new Mesh();
			KarmaTime.OnTimeScaleChanged += OnTimeScaleChanged;
			SceneManager.sceneLoaded += OnSceneChanged;
		}
		else if(this != _instance)
		{
			Destroy(this);
		}
	}

	void OnDestroy()
	{
		// A duplicate being destroyed must not save volumes or unsubscribe the singleton's
		// handlers.
		if (_instance != this)
			return;
		SaveVolumeStates();
		KarmaTime.OnTimeScaleChanged -= OnTimeScaleChanged;
		SceneManager.sceneLoaded -= OnSceneChanged;
	}

	public void SaveVolumeStates()
	{
		PlayerPrefs.SetFloat("MasterAudio", m_masterAudioLevel);
		PlayerPrefs.SetFloat("LessonMethodsAudio", GetAudioLevelRaw(AUDIO_LESSON_METHOD));
		PlayerPrefs.Save();
	}
	#region Player Getters
	/// <summary>
	/// Get audio player.
	/// </summary>
	/// <returns>Returns an AudioSource from the pool, or creates a new one if unavailable.</returns>
	private Player GetPlayer()
	{
		// A player counts as busy while its source plays or while it is paused with a live owner,
		// so paused sounds are not taken away.
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			var internalPlayer = internalPlayers[i];
			if (!internalPlayer.IsPlaying)
			{
				// Kills any running fade on the reused source and restores its volume, which a
				// fade may have left at zero; Tag, TimeDependent and CanBePaused keep their old
				// values, so callers must set them.
				internalPlayer.audioSource.DOKill();
				internalPlayer.AdjustVolume();
				internalPlayer.IsLoop = false;
				return internalPlayer;
			}
		}
		//If player is not found, create a new child gameobject with an Audio Source attatched.
		var playerObj = new GameObject("AudioSource");
		var src = playerObj.AddComponent<AudioSource>();
		// worldPositionStays is false, so the new source sits at the manager's origin until
		// GetPlayer3D moves it.
		playerObj.transform.SetParent(transform, false);
		var player = new Player(src);
		internalPlayers.Add(player);
		player.TimeDependent = true;
		player.CanBePaused = true;
		player.IsLoop = false;
		return player;
	}


	private Player GetPlayer2D()
	{
		var player = GetPlayer();
		player.audioSource.spatialBlend = 0f;
		return player;
	}

	private Player GetPlayer3D(Vector3 position)
	{
		var player = GetPlayer();
		player.audioSource.spatialBlend = 1f;
		// The position is applied as a local position under the manager's transform.
		player.transform.localPosition = position;
		return player;
	}

	#endregion
	#region Handing Events
	void OnTimeScaleChanged(float timeScale)
	{
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			if (internalPlayers[i].TimeDependent)
			{
				// Avatar players always follow the time scale; pooled players only when
				// TimeDependent is true.
				internalPlayers[i].audioSource.pitch = timeScale;
			}
		}
		for (int i = 0; i < avatarPlayers.Count; i++)
		{
			avatarPlayers[i].audioSource.pitch = timeScale;
		}
	}

	void OnSceneChanged(Scene scene, LoadSceneMode loadSceneMode)
	{
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			// Unity's null check also matches destroyed objects, so players whose owner died with
			// the old scene are stopped; Stop itself ignores players with CanBePaused false.
			if (internalPlayers[i].owner == null)
			{
				internalPlayers[i].Stop();
			}
		}
	}
	#endregion
	#region Avatar Audio

	public void AddAvatar(Avatar avatar)
	{
		// Only an AudioSource on the avatar's own GameObject is registered, and that player is
		// kept out of the pool, so GetPlayer never hands it to other callers.
		AudioSource audioSource = avatar.GetComponent<AudioSource>();
		if (audioSource != null)
		{
			var player = new Player(audioSource);
			avatarPlayers.Add(player);
			avatarToPlayer[avatar] = player;
		}
	}

	public void RemoveAvatar(Avatar avatar)
	{
		Player player;
		if (avatarToPlayer.TryGetValue(avatar, out player))
		{
			avatarPlayers.Remove(player);
			avatarToPlayer.Remove(avatar);
		}
	}

	/// <summary>
	/// Gets or creates a player for an avatar which has its audio source in a child game object.
	/// </summary>
	public AudioPlayer GetPlayerForAvatar(Avatar avatar)
	{
		Player player = null;
		// Order of lookup: the avatar's registered player, then a pooled player it already owns,
		// then a new pooled 3D player at the avatar's position.
		if (!avatarToPlayer.TryGetValue(avatar, out player))
		{
			for (int i = 0; i < internalPlayers.Count; i++)
			{
				if (internalPlayers[i].owner == avatar)
				{
					player = internalPlayers[i];
					break;
				}
			}
			if (player == null)
			{
				player = GetPlayer3D(avatar.transform.position);
				player.TimeDependent = true;
				player.CanBePaused = true;
				player.Tag = 0;
			}
		}
		// Constructing the handle sets the player's owner to the avatar.
		return new AudioPlayer(player, avatar);
	}
	#endregion
	#region Play Sounds

	/// <summary>
	/// Play a 3d sound at a position (for sounds which should be stereo and have depth.
	/// </summary>
	/// <param name="clip"></param>
	/// <param name="position"></param>
	public AudioPlayer Play3D(AudioClip clip, Vector3 position, Object owner, int tag = 0)
	{
		var player = GetPlayer3D(position);
		player.TimeDependent = true;
		player.CanBePaused = true;
		player.Tag = tag;
		var audioPlayer = new AudioPlayer(player, owner);
		audioPlayer.Play(clip);
		return audioPlayer;
	}

	public void Play3DSimple(AudioClip clip, Vector3 position, int tag = 0)
	{
		var player = GetPlayer3D(position);
		// With TimeDependent false the pitch stays at 1. With CanBePaused false, Pause, Stop and
		// fades ignore the sound, so it runs to its end and then goes back into the pool; no
		// handle is returned.
		player.TimeDependent = false;
		player.CanBePaused = false;
		player.Tag = tag;
		var audioPlayer = new AudioPlayer(player, simpleAudioPlayerOwner);
		audioPlayer.Play(clip);
	}

	/// <summary>
	/// Play a 3d sound at a position (for sounds which should be stereo and have depth.
	/// </summary>
	/// <param name="audioResource"></param>
	/// <param name="position"></param>
	/// <returns></returns>
	public AudioPlayer Play3D(PrefabType audioResource, Vector3 position, Object owner, int tag = 0)
	{
		return Play3D(KarmaResources.Load<AudioClip>(audioResource), position, owner, tag);
	}

	public void Play3DSimple(PrefabType audioResource, Vector3 position, int tag = 0)
	{
		Play3DSimple(KarmaResources.Load<AudioClip>(audioResource), position, tag);
	}

	/// <summary>
	/// Play sound effect with audio source family (so sound changes with timescale)
	/// </summary>
	/// <param name="clip"></param>
	public AudioPlayer Play2D(AudioClip clip, Object owner, int tag = 0)
	{
		var player = GetPlayer2D();
		player.TimeDependent = true;
		player.CanBePaused = true;
		player.Tag = tag;
		var audioPlayer = new AudioPlayer(player, owner);
		audioPlayer.Play(clip);
		return audioPlayer;
	}

	public AudioPlayer Play2D(AudioClip clip, Object owner, bool IsLoop, int tag = 0)
	{
		var player = GetPlayer2D();
		player.TimeDependent = true;
		player.CanBePaused = true;
		player.Tag = tag;
		// A reused player starts with IsLoop false; only overloads that take it change it.
		player.IsLoop = IsLoop;
		var audioPlayer = new AudioPlayer(player, owner);
		audioPlayer.Play(clip);
		return audioPlayer;
	}

	public void Play2DSimple(AudioClip clip, bool IsLoop = false, int tag = 0)
	{
		var player = GetPlayer2D();
		player.TimeDependent = false;
		player.CanBePaused = false;
		player.Tag = tag;
		player.IsLoop = IsLoop;
		var audioPlayer = new AudioPlayer(player, simpleAudioPlayerOwner);
		audioPlayer.Play(clip);
	}

	public AudioPlayer Play2D(PrefabType audioResource, Object owner, bool IsLoop = false, int tag = 0)
	{
		return Play2D(KarmaResources.Load<AudioClip>(audioResource), owner, IsLoop, tag);
	}

	public void Play2DSimple(PrefabType audioResource, bool IsLoop = false, int tag = 0)
	{
		Play2DSimple(KarmaResources.Load<AudioClip>(audioResource), IsLoop, tag);
	}
	#endregion
	#region Controlling All Sounds

	/// <summary>
	/// Pause all sound for all AudioSource of a certain type.
	/// Useful for pausing when menu activated.
	/// </summary>
	public void PauseAll(int tagFilter = 0)
	{
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			// The match must be exact; the default filter 0 only reaches players whose tag is 0.
			if (internalPlayers[i].Tag == tagFilter)
			{
				internalPlayers[i].Pause();
			}
		}
		for (int i = 0; i < avatarPlayers.Count; i++)
		{
			if (avatarPlayers[i].Tag == tagFilter)
			{
				avatarPlayers[i].Pause();
			}
		}
	}

	public void ResumeAll(int tagFilter = 0)
	{
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			if (internalPlayers[i].Tag == tagFilter)
			{
				internalPlayers[i].Resume();
			}
		}
		for (int i = 0; i < avatarPlayers.Count; i++)
		{
			if (avatarPlayers[i].Tag == tagFilter)
			{
				avatarPlayers[i].Resume();
			}
		}
	}
	/// <summary>
	/// Stop All sounds for all audio sources of a certain type
	/// </summary>
	public void StopAll(int tagFilter = 0)
	{
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			if (internalPlayers[i].Tag == tagFilter)
			{
				internalPlayers[i].Stop();
			}
		}
		for (int i = 0; i < avatarPlayers.Count; i++)
		{
			if (avatarPlayers[i].Tag == tagFilter)
			{
				avatarPlayers[i].Stop();
			}
		}
	}


	/// <summary>
	/// Fade out and stop all sounds for all audio sources of a certain type
	/// </summary>
	public void FadeOutAndStopAll(float duration, int tagFilter = 0)
	{
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			if (internalPlayers[i].Tag == tagFilter)
			{
				internalPlayers[i].FadeOutAndStop(duration);
			}
		}
		for (int i = 0; i < avatarPlayers.Count; i++)
		{
			if (avatarPlayers[i].Tag == tagFilter)
			{
				avatarPlayers[i].FadeOutAndStop(duration);
			}
		}
	}
	#endregion
	#region Volume Interaction

	public float MasterAudioLevel
	{ 
		get { return m_masterAudioLevel; }
		// Volumes are reapplied only when the value really changes.
		set { if(value != m_masterAudioLevel)
			{
				m_masterAudioLevel = value;
				for (int i = 0; i < internalPlayers.Count; i++)
				{
					internalPlayers[i].AdjustVolume();
				}
				for (int i = 0; i < avatarPlayers.Count; i++)
				{
					avatarPlayers[i].AdjustVolume();
				}
			}
		}
	}

	public float GetAudioLevel(int tag) {
		float level;
		// Example: master 0.5 and tag level 0.8 give 0.4; a tag with no stored level gets the
		// master level alone.
		if ( m_audioLevels.TryGetValue(tag, out level))
			{ return level * m_masterAudioLevel; }
		return m_masterAudioLevel;
	}

	public float GetAudioLevelRaw(int tag)
	{
		float level;
		if (m_audioLevels.TryGetValue(tag, out level))
		{ return level; }
		// A tag with no stored level counts as full level.
		return 1f;
	}

	public void SetAudioLevelRaw(int tag, float level)
	{
		// The new level is applied at once to players with that tag; only the master level and
		// AUDIO_LESSON_METHOD are written out by SaveVolumeStates.
		m_audioLevels[tag] = level;
		for (int i = 0; i < internalPlayers.Count; i++)
		{
			if (internalPlayers[i].Tag == tag)
				internalPlayers[i].AdjustVolume();
		}
		for (int i = 0; i < avatarPlayers.Count; i++)
		{
			if (avatarPlayers[i].Tag == tag)
				avatarPlayers[i].AdjustVolume();
		}
	}
	#endregion
	#region Classes

	private float m_masterAudioLevel = 1f;

	/// <summary>
	/// Once the pool gives the Player to another owner, every call on an older handle does nothing.
	/// </summary>
	public struct AudioPlayer
	{
		readonly Player player;
		readonly Object owner;

		public AudioPlayer(Player player, Object owner)
		{
			this.player = player;
			this.owner = owner;
			// Claiming the player here is what makes handles held by earlier owners invalid.
			player.owner = owner;
		}

		public bool IsConnectionValid
		{
			get
			{
				return (player != null && player.owner == owner);
			}
		}

		public int Tag
		{
			get { return player.Tag; }
			set { player.Tag = value; }
		}

		public bool TimeDependent
		{
			get { return player.TimeDependent; }
			set { player.TimeDependent = value; }
		}

		public bool CanBePaused
		{
			get { return player.CanBePaused; }
			set { player.CanBePaused = value; }
		}


		public void Play(AudioClip clip)
		{
			if (IsConnectionValid)
				player.Play(clip);
		}

		public void Play(PrefabType audioResource)
		{
			if (IsConnectionValid)
				player.Play(audioResource);
		}

		public void Pause()
		{
			if (IsConnectionValid)
				player.Pause();
		}

		public void Resume()
		{
			if (IsConnectionValid)
				player.Resume();
		}

		public void Stop()
		{
			if (IsConnectionValid)
				player.Stop();
		}

		public void FadeOutAndStop(float duration)
		{
			if (IsConnectionValid)
				player.FadeOutAndStop(duration);
		}
	}

	public class Player
	{
		internal readonly AudioSource audioSource;
		internal readonly Transform transform;
		internal Object owner;
		private bool isPaused;
		private bool m_isLoop;
		private bool m_tagInit;
		private int m_tag;
		private bool m_timeDependent = true;
		private bool m_canBePaused = true;




		public Player(AudioSource src)
		{
			audioSource = src;
			transform = src.transform;
			isPaused = false;
		}

		public bool IsLoop
		{
			get { return m_isLoop; }
			set { m_isLoop = value; }
		}

		public int Tag
		{
			get { return m_tag; }
			set
			{
				// A new Player already has tag 0, so the first assignment of 0 would change
				// nothing; m_tagInit makes sure the volume is still applied once.
				if (m_tag != value)
				{
					m_tag = value;
					AdjustVolume();
				}
				else if(!m_tagInit) {
					m_tagInit = true; // Update volume on first call even if type is 0
					AdjustVolume();
				}
			}
		}

		public bool TimeDependent
		{
			get { return m_timeDependent; }
			set
			{
				m_timeDependent = value;
				// Pitch is set at once from the current time scale rather than waiting for the
				// next OnTimeScaleChanged.
				if (value)
					audioSource.pitch = KarmaTime.ExecutingTimeScale;
				else
					audioSource.pitch = 1f;
			}
		}

		public bool CanBePaused
		{
			get { return m_canBePaused; }
			set { m_canBePaused = value; }
		}

		public bool IsPlaying { get
			{
				return audioSource.isPlaying || (isPaused && (owner != null));
			}
		}

		public void Play(AudioClip clip)
		{
			// A player with no owner, or whose owner was destroyed, does not start.
			if (owner == null)
				return;
			// If the same clip is already assigned, the source is stopped before it is played
			// again.
			if (audioSource.clip == clip) {
				audioSource.Stop();
			}
			audioSource.loop = IsLoop;
			audioSource.clip = clip;
			audioSource.Play();
			isPaused = false;
		}

		public void Play(PrefabType audioResource)
		{
			Play(KarmaResources.Load<AudioClip>(audioResource));
		}

		public void Pause()
		{
			// Players with CanBePaused false ignore Pause, Stop and FadeOutAndStop, so the
			// tag-wide controls skip them.
			if (m_canBePaused == false) return;
			audioSource.Pause();
			isPaused = true;
		}

		public void Resume()
		{
			if (owner == null)
				return;
			if (m_canBePaused == false) return;
			audioSource.UnPause();
			isPaused = false;
		}

		public void Stop()
		{
			if (m_canBePaused == false) return;
			audioSource.Stop();
			isPaused = false;
		}

		public void FadeOutAndStop(float duration)
		{
			if (m_canBePaused == false) return;
			// The tween takes the volume down to 0. On completion the player stops and gets its
			// tag volume back, so its next use is not silent. If GetPlayer reuses the player
			// first, its DOKill cancels the tween.
			audioSource.DOFade(0, duration).OnComplete(
				() => { 
					Stop();
					AdjustVolume();
				});
		}

		internal void AdjustVolume()
		{
			// Needs the singleton to exist; the volume is master times tag level as computed by
			// GetAudioLevel.
			audioSource.volume = AudioManager.Instance.GetAudioLevel(m_tag);
		}
	}
	#endregion
	#region Members
	/// <summary>
	/// The reusable pool; avatarPlayers and avatarToPlayer hold only avatars' own sources, which
	/// are controlled but never reused.
	/// </summary>
	private readonly List<Player> internalPlayers = new List<Player>();
	private readonly List<Player> avatarPlayers = new List<Player>();
	private readonly Dictionary<Avatar, Player> avatarToPlayer = new Dictionary<Avatar, Player>();
	public const int AUDIO_LESSON_METHOD = 245;
	Object simpleAudioPlayerOwner;
	/// <summary>
	/// Per-tag volume before the master level is applied, keyed by the same integer tags used for
	/// filtering.
	/// </summary>
	Dictionary< int, float > m_audioLevels = new Dictionary<int, float>();
	#endregion

	
}
