/*
 * UnityGameState adds Unity-side data to GameState: textures, avatar dictionaries, a lecture
 * record, environment settings and a resource cache keyed by name. AddResource fills the cache
 * with textures or audio clips, HasResource checks it, and Load<T> casts an entry back out.
 * Properties marked XmlIgnore are skipped when the state is serialized to XML.
 * EnvironmentProperties keeps an integer for each environment key, and PlayerInfo holds identity
 * strings.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Scripts
{
    public class UnityGameState : ScenarioManagerLibrary.GameState
    {
        public ScenarioManagerLibrary.VisualsNamespace.Visuals Visuals;
        /// <summary>
        /// Textures and audio clips share this one name space, so a texture and a clip cannot be
        /// stored under the same name.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, object> resources = new System.Collections.Generic.Dictionary<string, object>();


        /// <summary>
        /// The collections and helper objects are created here so their getters are not null after
        /// construction. ScenarioLog, TeacherAvatar, AmbientAvatar and SaveData are left null.
        /// </summary>
        public UnityGameState()
        {
            Images = new System.Collections.Generic.List<Texture>();
            NpcAvatars = new System.Collections.Generic.Dictionary<int, NpcAvatar>();
            SpecAvatars = new System.Collections.Generic.Dictionary<int, SpecAvatar>();
            this.LectureRecord = new LectureRecord();
            EnvironmentProps = new EnvironmentProperties();
        }

        [System.Xml.Serialization.XmlIgnore]
        public PlayerInfo Player { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public int GameId { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsCustomScenario { get; set; }

        public LectureRecord LectureRecord { get; private set; }

        public ScenarioLog ScenarioLog { get; private set; }
        public System.Collections.Generic.List<Texture> Images { get; set; }
        public TeacherAvatar TeacherAvatar { get; set; }
        public System.Collections.Generic.Dictionary<int, NpcAvatar> NpcAvatars { get; set; }
        public System.Collections.Generic.Dictionary<int, SpecAvatar> SpecAvatars { get; set; }
        public AmbientAvatar AmbientAvatar { get; set; }

        private System.Collections.Generic.List<Avatar> _avatarsList;
        public EnvironmentProperties EnvironmentProps { get; private set; }

        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.List<Avatar> AvatarsList
        {
            get
            {
                // The list is rebuilt from the NpcAvatars values only while it is null or empty.
                // Once it has entries it is kept, so NPC avatars added later do not appear, and
                // spec avatars are never included.
                if (_avatarsList == null || _avatarsList.Count == 0)
                {
                    _avatarsList = NpcAvatars.Values.Cast<Avatar>().ToList();
                }
                return _avatarsList;
            }
        }

        public SaveData SaveData { get; set; }
        public int InitializedResourceCount { get; set; }

        public void AddResource(string textureName, Texture texture)
        {
            try
            {
                // Add throws ArgumentException on a duplicate name, and ArgumentNullException,
                // which derives from it, on a null name. Both are swallowed, so the first resource
                // stored under a name stays.
                resources.Add(textureName, texture);
            }catch(System.ArgumentException)
            {
            }
        }

        public void AddResource(string clipName, AudioClip clip)
        {
            try
            {
                resources.Add(clipName, clip);
            }
            catch (System.ArgumentException)
            {
            }
        }


        public bool HasResource(string resourceName)
        {
            return resources.ContainsKey(resourceName);
        }

        public T Load<T>(string arg) where T : class
        {
            if (!resources.ContainsKey(arg))
            {
                Debug.LogError("Resource doesn't exists : " + arg);
                return null;
            }

            // The cast throws if the stored object is not a T, for example Load<AudioClip> on a
            // texture's name.
            return (T)resources[arg];
        }
    }

    public class EnvironmentProperties
    {
        public enum EnvironmentVariables
        {
            Door,
            Curtains,
            UI,
            SmartBoardPower,
            SmartBoardEthernet,
            SmartBoardHDMI,
            SmartBoardUSB,
            SmartBoardResolution
        }

        private readonly System.Collections.Generic.Dictionary<EnvironmentVariables, int> _properties;

        public EnvironmentProperties()
        {
            _properties = new System.Collections.Generic.Dictionary<EnvironmentVariables, int>();
        }

        /// <summary>
        /// This sets the value if the key exists and adds it otherwise, so the latest value always
        /// wins.
        /// </summary>
        public void UpdateProperties(EnvironmentVariables key, int value)
        {
            if (_properties.ContainsKey(key))
            {
                _properties[key] = value;
            }
            else
            {
                _properties.Add(key, value);
            }
        }

        public int GetProperty(EnvironmentVariables key)
        {
            if (_properties.ContainsKey(key))
            {
                return _properties[key];
            }
            else
            {
                // A key that was never set reads as 0, which cannot be told apart from a stored 0.
                return 0;
            }
        }
    }

    public class PlayerInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
    }
}
