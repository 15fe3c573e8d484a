/*
 * Wraps Photon networking so gameplay code can spawn objects, destroy them and load scenes the
 * same way online and offline, using local Unity calls when there is no connection. While
 * connected, the master client is treated as the teacher and every other client as a spectator.
 * Player and room custom properties are read and written through Photon hashtables. The rest
 * converts colors, students, actions, mind snapshots and lecture results to byte arrays and back.
 * Each Serialize/Deserialize pair must write and read fields in the same order, with strings sent
 * as an int length followed by the text bytes.
 */
using System;
using System.IO;
using System.Linq;
using Assets.Scripts.Actions;
using ExitGames.Client.Photon;
using Photon;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts
{
    public static class KarmaNetwork
    {
        public static bool IsConnected
        {
            // Only the fully Connected state counts, so connecting or disconnecting states are
            // treated as offline by every member that checks this property.
            get { return PhotonNetwork.connectionState == ConnectionState.Connected; }
        }

        //if Photon connection state is connected, shows if the player is the teacher
        public static bool IsTeacher
        {
            get
            {
                return PhotonNetwork.connectionState == ConnectionState.Connected && PhotonNetwork.isMasterClient;
            }
        }

        //if Photon connection state is connected, shows if the player is the student
        public static bool IsSpectator
        {
            get { return PhotonNetwork.connectionState == ConnectionState.Connected && !PhotonNetwork.isMasterClient; }
        }

        //instatiates a gameobject which can be synced over network
        public static GameObject Instantiate(string prefabPath)
        {
            return Instantiate(prefabPath, Vector3.zero, Quaternion.identity);
        }

        //instatiates a gameobject which can be synced over network
        public static GameObject Instantiate(string prefabPath, Vector3 pos, Quaternion rot)
        {
            // Networked spawning needs both a connection and a joined room; a client that is
            // connected but outside a room gets a local copy instead, which other clients never
            // see.
            if (IsConnected && PhotonNetwork.room != null)
            {
                // The last argument is Photon's interest group, 0 here, the default group.
                return PhotonNetwork.Instantiate(prefabPath, pos, rot, 0);
            }
            else
            {
                // Offline the path is a Resources path, so the prefab must sit under a Resources
                // folder; a missing prefab logs an error and returns null instead of throwing.
                var obj = Resources.Load<GameObject>(prefabPath);
                if (!obj)
                {
                    Debug.LogError("Instantiation error : " + prefabPath);
                    return null;
                }
                return GameObject.Instantiate(obj);
            }
        }

        //destroys a game object which has been instantiated over network
        public static void Destroy(GameObject go)
        {
            // The choice rests on the connection state alone: connected calls go through
            // PhotonNetwork.Destroy, otherwise the object is destroyed locally.
            if (IsConnected)
            {
                PhotonNetwork.Destroy(go);
            }
            else
            {
                GameObject.Destroy(go);
            }
        }

        //loads a scene synced all over network
        public static void LoadLevel(string levelName)
        {
            // Reset runs before any branch is taken, so it happens whether the load then goes
            // through Photon or through Unity's SceneManager.
            KarmaManagers.Reset();

            // Desktop menu names are redirected to their mobile scenes before the routing below,
            // so a call with "MainMenuScene" takes exactly the same path as "MobileMenuScene".
            if (levelName == "MainMenuScene")
            {
                levelName = "MobileMenuScene";
            }
            if(levelName == "LoginMenuScene")
            {
                levelName = "MobileLoginScene";
            }

            if (IsConnected)
            {
                // Going back to a menu leaves the network session: the client disconnects and
                // loads the scene itself rather than through Photon.
                if (levelName == "MobileMenuScene" || levelName == "MobileLoginScene")
                {
                    PhotonNetwork.Disconnect();
                    SceneManager.LoadScene(levelName);
                }
                else
                {
                    // Only the teacher records the scene name in the "SceneName" room property;
                    // the caller then loads the level through PhotonNetwork.LoadLevel whatever its
                    // role.
                    if (IsTeacher)
                    {
                        SetRoomProp("SceneName", levelName);
                    }
                    PhotonNetwork.LoadLevel(levelName);
                }
            }
            else
            {
                // Offline loads are asynchronous, while the menu branch above loads synchronously.
                SceneManager.LoadSceneAsync(levelName);
            }
        }

        //setter for id property of a player, to identify them in game
        public static void SetId(this PhotonPlayer player, string id)
        {
            // The player's current property table is edited and sent back whole with
            // SetCustomProperties, so keys other than "Id" go out along with it.
            Hashtable props = player.customProperties;
            if (props.ContainsKey("Id"))
            {
                props["Id"] = id;
            }
            else
            {
                props.Add("Id", id);
            }

            player.SetCustomProperties(props);
        }

        //getter for id property of a player
        public static string GetId(this PhotonPlayer player)
        {
            // A missing key logs an error and returns an empty string; a stored value that is not
            // a string comes back as null through the as cast.
            if (player.customProperties.ContainsKey("Id"))
            {
                return player.customProperties["Id"] as string;
            }

            Debug.LogError("Id is not set for player : " + player);
            return string.Empty;
        }

        //setter for active spectator property of a player
        public static void SetActiveSpec(this PhotonPlayer player, bool isActive)
        {
            Hashtable props = player.customProperties;
            // Indexer assignment adds or overwrites the key, which covers both cases that SetId
            // handles with separate branches.
            props["IsActiveSpec"] = isActive;

            player.SetCustomProperties(props);
        }

        //getter for active spectator property of a player
        public static bool GetActiveSpec(this PhotonPlayer player)
        {
            object v;
            if(player.customProperties.TryGetValue("IsActiveSpec", out v))
            {
                // The unboxing cast requires the stored value to be a bool; a missing key logs an
                // error and reads as inactive (false).
                return (bool)v;
            }

            Debug.LogError("IsActive is not set for player : " + player);
            return false;
        }

        //sets a new room property (an object which is visible to all players + room listing lobby, but its
        //modifiable by the master only
        public static void SetRoomProp(object prop, object val)
        {
            // Does nothing when offline; otherwise the room's whole property table is updated and
            // pushed back, the same way SetId does for players. LoadLevel uses this to store
            // "SceneName".
            if (!IsConnected) return;
            Hashtable props = PhotonNetwork.room.customProperties;
            if (props.ContainsKey(prop))
            {
                props[prop] = val;
            }
            else
            {
                props.Add(prop, val);
            }
            Debug.Log("Room prop set : " + prop + " = " + val);
            PhotonNetwork.room.SetCustomProperties(props);
        }

        //gets a custom property of current room
        public static object GetCurrentRoomProp(object prop)
        {
            // Delegates to the RoomInfo extension below with the currently joined room, so it
            // returns null when offline or when the key is absent.
            return PhotonNetwork.room.GetRoomProp(prop);
        }

        //gets a custom property of given room
        public static object GetRoomProp(this RoomInfo room, object prop)
        {
            // Offline it returns null without logging; a missing key logs an error and also
            // returns null, so the two cases look the same to callers.
            if (!IsConnected) return null;
            if (room.customProperties.ContainsKey(prop))
            {
                return room.customProperties[prop];
            }

            Debug.LogError("Room prop not found : " + prop);
            return null;
        }

        //Network (de)serialization

        public static byte[] SerializeColor(object colorObj)
        {
            // Unboxes the Color and writes r, g, b and a as four 4-byte floats in that order, a
            // fixed 16-byte payload.
            var color = (Color)colorObj;
            var rBytes = BitConverter.GetBytes((float)color.r);
            var gBytes = BitConverter.GetBytes((float)color.g);
            var bBytes = BitConverter.GetBytes((float)color.b);
            var aBytes = BitConverter.GetBytes((float)color.a);

            return ConcatByteArrays(rBytes, gBytes, bBytes, aBytes);
        }

        public static object DeserializeColor(byte[] guidBytes)
        {
            Color color;
            // Reads the four floats back in the same r, g, b, a order; fewer than 16 bytes makes
            // ReadSingle throw EndOfStreamException.
            using (BinaryReader reader = new BinaryReader(new MemoryStream(guidBytes)))
            {
                float r = reader.ReadSingle();
                float g = reader.ReadSingle();
                float b = reader.ReadSingle();
                float a = reader.ReadSingle();
                color = new Color(r, g, b, a);
            }
            return color;
        }

        public static byte[] SerializeStudent(object studentObj)
        {
            // Layout: Name, SurName and VisualName each as an int length followed by their UTF8
            // bytes, then DeskNumber and Gender as ints. For Name "Abc" the first 7 bytes are the
            // length 3 and the three letters.
            var student = (Student)studentObj;
            var nameByte = BitConverter.GetBytes(student.Name.Length);
            var nameStringByte = System.Text.Encoding.UTF8.GetBytes(student.Name);
            var surNameByte = BitConverter.GetBytes(student.SurName.Length);
            var surNameStringByte = System.Text.Encoding.UTF8.GetBytes(student.SurName);
            var visualNameByte = BitConverter.GetBytes(student.VisualName.Length);
            var visualNameStringByte = System.Text.Encoding.UTF8.GetBytes(student.VisualName);
            var deskNumberByte = BitConverter.GetBytes(student.DeskNumber);
            var genderByte = BitConverter.GetBytes((int)student.Gender);

            return ConcatByteArrays(nameByte, nameStringByte, surNameByte, surNameStringByte, visualNameByte,
                visualNameStringByte, deskNumberByte, genderByte);
        }

        public static object DeserializeStudent(byte[] studentBytes)
        {
            var student = new Student();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(studentBytes)))
            {
                // ReadCharArray checks each length prefix against the bytes left before reading
                // the characters, so a negative or too-large length throws EndOfStreamException.
                int nameLength = reader.ReadInt32();
                student.Name = new string(ReadCharArray(reader, nameLength));
                int surNameLength = reader.ReadInt32();
                student.SurName = new string(ReadCharArray(reader, surNameLength));
                int visualNameLength = reader.ReadInt32();
                student.VisualName = new string(ReadCharArray(reader, visualNameLength));
                student.DeskNumber = reader.ReadInt32();
                // Gender travels as the enum's int value, so the enum's numbering has to match on
                // both ends.
                student.Gender = (ScenarioManagerLibrary.Enums.GenderType)reader.ReadInt32();
            }
            return student;
        }

        //action
        public static byte[] SerializeAction(object actionObj)
        {
            var netAction = (NetworkAction)actionObj;
            var action = netAction.ExecutableAction;
            // Layout: actor avatar id, target count, one target id when the count is 1, the action
            // type's assembly-qualified name as length plus bytes, then the text as a
            // length-prefixed string.
            var actorBytes = BitConverter.GetBytes(action.Actor.AvatarId);
            // The count comes from the Targets list when it is present; otherwise it is 1 if a
            // single Target is set and 0 if not. Example: Targets null with Target set gives 1,
            // and the next 4 bytes are Target.AvatarId.
            var targetCount = action.Targets == null ? action.Target == null ? 0 : 1 : action.Targets.Count;
            var targetCountBytes = BitConverter.GetBytes(targetCount);
            var targetBytes = new byte[0];
            if (targetCount > 1)
            {
            }
            else if (targetCount == 1)
            {
                targetBytes = targetBytes.Concat(BitConverter.GetBytes(action.Target.AvatarId)).ToArray();
            }
            //actionTypeBytes(length + string):
            var actionType = action.Action.GetType().AssemblyQualifiedName;
            // The full assembly-qualified name is sent so the receiver can resolve the concrete
            // type with Type.GetType.
            var actionTypeLength = BitConverter.GetBytes(actionType.Length);
            var actionTypeBytes = System.Text.Encoding.ASCII.GetBytes(actionType);

            //write Text:
            var textByte = SerializeString(action.Action.Text);

            return ConcatByteArrays(actorBytes, targetCountBytes, targetBytes, actionTypeLength, actionTypeBytes, textByte);
        }

        public static object DeserializeAction(byte[] actionBytes)
        {
            // actionTypeBytes(length + string)
            using (BinaryReader reader = new BinaryReader(new MemoryStream(actionBytes)))
            {
                ExecutableAction action = null;
                // Fields are read in the order SerializeAction wrote them; targetId stays -1
                // unless exactly one target was sent.
                var actorId = reader.ReadInt32();
                var targetCount = reader.ReadInt32();
                int targetId = -1;

                if (targetCount > 1)
                {
                }
                else if (targetCount == 1)
                {
                    targetId = reader.ReadInt32();
                }

                var actionTypeLength = reader.ReadInt32();
                var typeString = new string(ReadCharArray(reader, actionTypeLength));
                // A name that does not resolve, or that resolves to a type that is not a
                // BaseAction, is logged and replaced by BaseAction, so an action is still built.
                var type = Type.GetType(typeString);
                if (type == null || !typeof(BaseAction).IsAssignableFrom(type))
                {
                    Debug.LogError("Deserialize action error : Couldn't find type : " + typeString);
                    type = typeof(BaseAction);
                }

                Avatar actor;
                // Actor id -1 selects the teacher avatar; any other value is used as the index
                // into NpcAvatars.
                if (actorId == -1)
                {
                    actor = InterLevelData.UnityGameState.TeacherAvatar;
                }
                else
                {
                    actor = InterLevelData.UnityGameState.NpcAvatars[actorId];
                }

                // With several targets, the action is created against the whole AvatarsList and
                // TargetId is set to -2. With one target, the avatar is taken from NpcAvatars by
                // targetId. With none, both target arguments are null.
                if (targetCount > 1)
                {
                    action = KarmaManagers.ActionFactory.CreateAction(type, actor, null,
                        InterLevelData.UnityGameState.AvatarsList);
                    action.Action.TargetId = -2;
                }
                else if (targetCount == 1)
                {
                    action = KarmaManagers.ActionFactory.CreateAction(type, actor,
                        InterLevelData.UnityGameState.NpcAvatars[targetId], null);
                    action.Action.TargetId = targetId;
                }
                else
                {
                    action = KarmaManagers.ActionFactory.CreateAction(type, actor, null, null);
                }

                // ActorId and Text are assigned after creation on every branch, so the values that
                // were sent are the ones kept.
                action.Action.ActorId = actorId;

                //read text
                action.Action.Text = DeserializeString(reader);

                return new NetworkAction(action);
            }
        }

        //mind snapshot
        public static byte[] SerializeMindSnapshot(object mindObject)
        {
            // Each of the three values is cast to int and written as 4 bytes, 12 bytes in all, and
            // read back in the same order: Concentration, Enjoyment, Knowledge.
            var mind = (MindSnapshot)mindObject;
            byte[] concentrationBytes = BitConverter.GetBytes((int)mind.Concentration);
            byte[] enjoymentBytes = BitConverter.GetBytes((int)mind.Enjoyment);
            byte[] knowledgeBytes = BitConverter.GetBytes((int)mind.Knowledge);
            return ConcatByteArrays(concentrationBytes, enjoymentBytes, knowledgeBytes);
        }

        public static object DeserializeMindSnapshot(byte[] mindBytes)
        {
            var mind = new MindSnapshot();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(mindBytes)))
            {
                mind.Concentration = reader.ReadInt32();
                mind.Enjoyment = reader.ReadInt32();
                mind.Knowledge = reader.ReadInt32();
            }
            return mind;
        }

        public static byte[] SerializeLectureResult(object lecResObj)
        {
            // Layout: Score, then four sections, each an int count followed by that many records,
            // then DealPercent, CorrectDealPercent, CorrectDealCount, WrongDealPercent and
            // WrongDealCount. DeserializeLectureResult reads exactly this sequence, so any field
            // added here must be added there in the same position.
            var lecRes = (LectureResult)lecResObj;

            //1 int
            var scoreBytes = BitConverter.GetBytes(lecRes.Score);

            //1 int, many MissionResults
            var mrCountBytes = BitConverter.GetBytes(lecRes.MissionResults.Count);
            // Mission records keep their times as strings and end with Success as a 1-byte bool;
            // an empty list writes only the count 0.
            var mrBytes = new byte[0];
            foreach (var mr in lecRes.MissionResults)
            {
                var mrMissionTypeBytes = SerializeString(mr.MissionType);
                var mrMissionTextBytes = SerializeString(mr.MissionText);
                var mrStartTime = SerializeString(mr.StartTime);
                var mrFinishTime = SerializeString(mr.FinishTime);
                var mrSuccessBytes = BitConverter.GetBytes(mr.Success);
                //Order is important!
                mrBytes = mrBytes.Concat(ConcatByteArrays(mrMissionTypeBytes, mrMissionTextBytes, mrStartTime,
                    mrFinishTime, mrSuccessBytes)).ToArray();
            }
            //2 int, many MisbehaveResults
            var mbrCountBytes = BitConverter.GetBytes(lecRes.MisbehaveResult.Count);
            var mbrBytes = new byte[0];
            foreach (var mbr in lecRes.MisbehaveResult)
            {
                // Misbehave records use the StudentActionResult layout: action id as an int, actor
                // id as a string, start and finish times as decimal text, then State as an int.
                // Example: a StartTime of 125 goes out as the length 3 followed by the three
                // digits.
                var mbrActionIdBytes = BitConverter.GetBytes((int)mbr.ActionStringId);
                var mbrActorIdBytes = SerializeString(mbr.ActorId);
                var mbrStartTimeBytes = SerializeString(mbr.StartTime.ToString());
                var mbrFinishTimeBytes = SerializeString(mbr.FinishTime.ToString());
                var mbrStateBytes = BitConverter.GetBytes((int)mbr.State);
                //Order is important!
                mbrBytes = mbrBytes.Concat(ConcatByteArrays(mbrActionIdBytes, mbrActorIdBytes, mbrStartTimeBytes, mbrFinishTimeBytes, mbrStateBytes)).ToArray();
            }
            //3 int, many ActionResults
            var arCountBytes = BitConverter.GetBytes(lecRes.ActionResults.Count);
            var arBytes = new byte[0];
            foreach (var ar in lecRes.ActionResults)
            {
                // Action records match misbehave records without the trailing State.
                var arActionIdBytes = BitConverter.GetBytes((int)ar.ActionStringId);
                var arActorIdBytes = SerializeString(ar.ActorId);
                var arStartTimeBytes = SerializeString(ar.StartTime.ToString());
                var arFinishTimeBytes = SerializeString(ar.FinishTime.ToString());
                //Order is important!
                arBytes = arBytes.Concat(ConcatByteArrays(arActionIdBytes, arActorIdBytes, arStartTimeBytes, arFinishTimeBytes)).ToArray();
            }
            //4 int, many TeacherLectureActionResults
            var tlarCountBytes = BitConverter.GetBytes(lecRes.ActivityResults.Count);
            var tlarBytes = new byte[0];
            foreach (var tar in lecRes.ActivityResults)
            {
                // Activity records share the ActionResult layout: action id, actor id, then start
                // and finish times as text.
                var tarActionIdBytes = BitConverter.GetBytes((int)tar.ActionStringId);
                var tarActorIdBytes = SerializeString(tar.ActorId);
                var tarStartTimeBytes = SerializeString(tar.StartTime.ToString());
                var tarFinishTimeBytes = SerializeString(tar.FinishTime.ToString());
                //Order is important!
                tlarBytes = tlarBytes.Concat(ConcatByteArrays(tarActionIdBytes, tarActorIdBytes, tarStartTimeBytes, tarFinishTimeBytes)).ToArray();
            }
            //deal percentages and counts
            var dpBytes = BitConverter.GetBytes((float)lecRes.DealPercent);
            var cdpBytes = BitConverter.GetBytes((float)lecRes.CorrectDealPercent);
            var cdcBytes = BitConverter.GetBytes(lecRes.CorrectDealCount);
            var wdpBytes = BitConverter.GetBytes((float)lecRes.WrongDealPercent);
            var wdcBytes = BitConverter.GetBytes(lecRes.WrongDealCount);

            return ConcatByteArrays(scoreBytes, mrCountBytes, mrBytes, mbrCountBytes, mbrBytes, arCountBytes, arBytes, tlarCountBytes, tlarBytes, dpBytes, cdpBytes, cdcBytes, wdpBytes, wdcBytes);
        }

        public static object DeserializeLectureResult(byte[] lecResBytes)
        {
            var lecRes = new LectureResult();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(lecResBytes)))
            {
                //1 int
                lecRes.Score = reader.ReadInt32();
                //Order is important!

                //1 int, many MissionResults
                var mrCount = reader.ReadInt32();
                // Each loop runs as many times as the count read just before it; a count of 0
                // reads nothing and leaves the list as LectureResult created it.
                for (int i = 0; i < mrCount; i++)
                {
                    var mr = new MissionResult();
                    mr.MissionType = DeserializeString(reader);
                    mr.MissionText = DeserializeString(reader);
                    mr.StartTime = DeserializeString(reader);
                    mr.FinishTime = DeserializeString(reader);
                    mr.Success = reader.ReadBoolean();
                    //Order is important!
                    lecRes.MissionResults.Add(mr);
                }
                //2 int, many MisbehaveResults
                var mbrCount = reader.ReadInt32();
                for (int i = 0; i < mbrCount; i++)
                {
                    var mbr = new StudentActionResult();
                    mbr.ActionStringId = (ScenarioManagerLibrary.LocalizationNamespace.StringId)reader.ReadInt32();
                    mbr.ActorId = DeserializeString(reader);
                    // Times travel as text and are parsed back with int.Parse, which throws
                    // FormatException on text that is not an integer.
                    mbr.StartTime = int.Parse(DeserializeString(reader));
                    mbr.FinishTime = int.Parse(DeserializeString(reader));
                    mbr.State = (ScenarioManagerLibrary.LectureFlowNamespace.ActionDealedState)reader.ReadInt32();
                    //Order is important!
                    lecRes.MisbehaveResult.Add(mbr);
                }
                //3 int, many ActionResults
                var arCount = reader.ReadInt32();
                for (int i = 0; i < arCount; i++)
                {
                    var ar = new ActionResult();
                    ar.ActionStringId = (ScenarioManagerLibrary.LocalizationNamespace.StringId)reader.ReadInt32();
                    ar.ActorId = DeserializeString(reader);
                    ar.StartTime = int.Parse(DeserializeString(reader));
                    ar.FinishTime = int.Parse(DeserializeString(reader));
                    //Order is important!
                    lecRes.ActionResults.Add(ar);
                }
                //4 int, many TeacherLectureActionResults
                var tlarCount = reader.ReadInt32();
                for (int i = 0; i < tlarCount; i++)
                {
                    var tla = new TeacherLectureActionResult();
                    tla.ActionStringId = (ScenarioManagerLibrary.LocalizationNamespace.StringId)reader.ReadInt32();
                    tla.ActorId = DeserializeString(reader);
                    tla.StartTime = int.Parse(DeserializeString(reader));
                    tla.FinishTime = int.Parse(DeserializeString(reader));
                    //Order is important!
                    lecRes.ActivityResults.Add(tla);
                }
                //deal percentages and counts
                lecRes.DealPercent = (decimal)reader.ReadSingle();
                lecRes.CorrectDealPercent = (decimal)reader.ReadSingle();
                lecRes.CorrectDealCount = reader.ReadInt32();
                lecRes.WrongDealPercent = (decimal)reader.ReadSingle();
                lecRes.WrongDealCount = reader.ReadInt32();
                //Order is important!
            }

            return lecRes;
        }

        //ActionResult
        public static byte[] SerializeActionResult(object actResObj)
        {
            // Same record layout as the ActionResults section of a lecture result: action id as an
            // int, actor id as a string, and start and finish times as decimal text.
            var actRes = (ActionResult)actResObj;
            var actionIdBytes = BitConverter.GetBytes((int)actRes.ActionStringId);
            var actorIdBytes = SerializeString(actRes.ActorId);
            var startTimeBytes = SerializeString(actRes.StartTime.ToString());
            var finishTimeBytes = SerializeString(actRes.FinishTime.ToString());
            return ConcatByteArrays(actionIdBytes, actorIdBytes, startTimeBytes, finishTimeBytes);
        }

        public static object DeserializeActionResult(byte[] actResBytes)
        {
            var actRes = new ActionResult();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(actResBytes)))
            {
                actRes.ActionStringId = (ScenarioManagerLibrary.LocalizationNamespace.StringId)reader.ReadInt32();
                actRes.ActorId = DeserializeString(reader);
                actRes.StartTime = int.Parse(DeserializeString(reader));
                actRes.FinishTime = int.Parse(DeserializeString(reader));
            }
            return actRes;
        }

        //StudentActionResult <- ActionResult
        public static byte[] SerializeStudentActionResult(object stuActResObj)
        {
            // ActionResult layout followed by State as an int, the same as the misbehave records
            // in a lecture result.
            var stuActRes = (StudentActionResult)stuActResObj;
            var actionIdByte = BitConverter.GetBytes((int)stuActRes.ActionStringId);
            var actorIdByte = SerializeString(stuActRes.ActorId);
            var startTimeByte = SerializeString(stuActRes.StartTime.ToString());
            var finishTimeByte = SerializeString(stuActRes.FinishTime.ToString());
            var stateByte = BitConverter.GetBytes((int)stuActRes.State);
            return ConcatByteArrays(actionIdByte, actorIdByte, startTimeByte, finishTimeByte, stateByte);
        }

        public static object DeserializeStudentActionResult(byte[] stuActResBytes)
        {
            var stuActRes = new StudentActionResult();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(stuActResBytes)))
            {
                stuActRes.ActionStringId = (ScenarioManagerLibrary.LocalizationNamespace.StringId)reader.ReadInt32();
                stuActRes.ActorId = DeserializeString(reader);
                stuActRes.StartTime = int.Parse(DeserializeString(reader));
                stuActRes.FinishTime = int.Parse(DeserializeString(reader));
                stuActRes.State = (ScenarioManagerLibrary.LectureFlowNamespace.ActionDealedState)reader.ReadInt32();
            }
            return stuActRes;
        }

        //Utils
        private static byte[] ConcatByteArrays(params byte[][] byteArrays)
        {
            //merge many byte arrays together
            byte[] arr = new byte[0];
            // Each step copies the whole accumulated array plus the next one; with no arguments
            // the result is an empty array.
            foreach (var byteArray in byteArrays)
            {
                arr = arr.Concat(byteArray).ToArray();
            }
            return arr;
        }

        /// <summary>
        /// The prefix is s.Length, a count of chars, which DeserializeString then passes to
        /// ReadCharArray as the number of chars to decode.
        /// </summary>
        private static byte[] SerializeString(string s)
        {
            //string with it's size in the beginning, to deserialize
            return ConcatByteArrays(BitConverter.GetBytes(s.Length), System.Text.Encoding.UTF8.GetBytes(s));
        }

        private static string DeserializeString(BinaryReader reader)
        {
            // Reads the int length prefix written by SerializeString, then that many chars.
            int strLen = reader.ReadInt32();
            return new string(ReadCharArray(reader, strLen));
        }

        private static char[] ReadCharArray(BinaryReader reader, int count)
        {
            //each char takes at least one byte, so the count cannot exceed the remaining bytes
            if (count < 0 || count > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new EndOfStreamException();
            }
            // ReadChars decodes with the reader's encoding, which is UTF8 for a BinaryReader built
            // without one, as every reader in this class is.
            return reader.ReadChars(count);
        }

        //------------------

        //sets the PUN server address if given
        public static void SetPunServerAddress(string punServerAddress)
        {
            // A null or empty address leaves the configured server address unchanged.
            if (string.IsNullOrEmpty(punServerAddress)) return;
            PhotonNetwork.PhotonServerSettings.ServerAddress = punServerAddress;
        }
    }
    
}
