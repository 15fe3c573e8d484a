namespace Assets.Scripts.Session
{
    using System.Collections.Generic;
    using Managers;
    using UnityEngine;
    using System.IO;
    using Firebase.Storage;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    ///     Manages Record creating, adding and saving
    /// </summary>
    public static class SessionRecorder
    {

        /// <summary>
        ///     True while executing playback
        /// </summary>
        public static bool InPlayback;

        /// <summary>
        ///     Record object created for every scenario
        /// </summary>
        private static Record _record;

        /// <summary>
        ///     Elapsed scenario time
        /// </summary>
        private static float _timer;

        /// <summary>
        ///     Game speed is used for understanding pausing of game
        /// </summary>
        private static float _gameSpeed;

        /// <summary>
        ///     Starts recording by creating Record object
        /// </summary>
        private static void StartRecord()
        {
            // Entry timestamps are KarmaTime.Time minus _timer. With _timer at 0, an entry logged
            // when KarmaTime.Time is 12.5 stores 12.5.
            _record = new Record();
            _timer = 0;
        }

        /// <summary>
        ///     Records all executable operations
        /// </summary>
        /// <param name="action">Action name</param>
        /// <param name="actor">Actor name</param>
        /// <param name="target">Target name</param>
        /// <param name="targets">Array of targets name</param>
        public static void RecordExecutable(string action, string actor = null, string target = null, string targets = null)
        {
            // Recording starts lazily: the first call of any Record* method creates the Record.
            // After StopRecord clears it, the next call starts a fresh one.
            if (_record == null) StartRecord();
            var record = new ExecutableRecord
            {
                TimeStamp = KarmaTime.Time - _timer,
                Action = action,
                Actor = actor,
                Target = string.IsNullOrEmpty(targets) ? target : targets
            };
            _record.Executables.Add(record);
        }

        /// <summary>
        ///     Records Task status
        /// </summary>
        /// <param name="text">Task name</param>
        /// <param name="status">Status could be Current, Success, Failed</param>
        public static void RecordMission(string text, string status)
        {
            if (_record == null) StartRecord();
            var record = new MissionRecord
            {
                TimeStamp = KarmaTime.Time - _timer,
                Text = text,
                Status = status
            };
            _record.Missions.Add(record);
        }

        /// <summary>
        ///     Records quit early, scenario end action and time scale of game.
        /// </summary>
        /// <param name="action">Quit early, END, Speed Up</param>
        public static void RecordGameState(string action)
        {
            // Quit and end actions are always recorded. Any other action is recorded only when the
            // time scale differs from the last recorded one. For example, after scale 1 is stored,
            // a call at 1 is skipped and a call at 2 is kept.
            if (action != "Game quit early" && action != "Game ended" && _gameSpeed == KarmaTime.TimeScale) return;
            if (_record == null) StartRecord();
            var record = new GameStateRecord
            {
                TimeStamp = KarmaTime.Time - _timer,
                Action = action,
                GameSpeed = KarmaTime.TimeScale
            };
            _record.GameStates.Add(record);
            // This is updated after the entry is added, so the next call compares against the
            // speed just recorded.
            _gameSpeed = KarmaTime.TimeScale;
        }

        /// <summary>
        ///     Records Teacher voice over and its finish action
        /// </summary>
        /// <param name="action">Tutorial started/finished</param>
        /// <param name="name">Voice Over filename</param>
        public static void RecordLectureFlow(string action, string name)
        {
            if (_record == null) StartRecord();
            var record = new LectureFlowRecord
            {
                TimeStamp = KarmaTime.Time - _timer,
                Action = action,
                Name = name
            };
            _record.LectureFlows.Add(record);
        }

        /// <summary>
        ///     Starts history playback from a saved record
        /// </summary>
        public static void StartPlayback()
        {
            InPlayback = true;
            XmlDataProvider provider = new XmlDataProvider();
            // This reads the same fixed path that StopRecord writes, and it replaces any record in
            // progress.
            _record = provider.Load<Record>(Application.dataPath + "/sessionRecordTest");
            // The coroutine is started by name, so a "Playback" coroutine must exist on World and
            // take the Record as its argument.
            KarmaManagers.World.StartCoroutine("Playback", _record);
        }

        /// <summary>
        ///     Saves record xml and uploads to firebase storage
        /// </summary>
        public static void StopRecord()
        {
            var filePath = Application.dataPath;
            XmlDataProvider provider = new XmlDataProvider();
            try
            {
                // Save runs before upload, and both run before _record is cleared, because
                // UploadSessionFile serializes _record. If saving throws, the upload is skipped,
                // the record is kept, and the exception is logged and rethrown.
                provider.Save(_record, filePath + "/sessionRecordTest");
                UploadSessionFile();
                _record = null;
            }
            catch (System.Exception)
            {
                Debug.LogError("Something went wrong when saving and uploading session record.");
                throw;
            }
            
        }

        /// <summary>
        ///     Uploads session history xml to firebase storage
        /// </summary>
        public static void UploadSessionFile()
        {
            FirebaseStorage storage = FirebaseStorage.DefaultInstance;

            StorageReference storageRef = storage.GetReferenceFromUrl("gs://YOUR_FIREBASE_PROJECT_ID.appspot.com/");

            byte[] bytes;
            XmlSerializer serializer = new XmlSerializer(typeof(Record));
            using (var stream = new MemoryStream())
            {
                // This serializes the in-memory record rather than reading the saved file back.
                serializer.Serialize(stream, _record);
                bytes = stream.ToArray();
            }
            // "hh" is the 12-hour clock field and has no AM/PM marker. The stored Email preference
            // becomes part of the name.
            var fileName = System.DateTime.Now.ToString("yyyyMMddhhmm_") + PlayerPrefs.GetString("Email") + ".xml";


            StorageReference uploadRef = storageRef.Child(fileName);

            // The bytes are captured before this async call, so clearing _record right after
            // StopRecord returns does not affect the upload.
            uploadRef.PutBytesAsync(bytes).ContinueWith(task =>
            {
                if (task.IsFaulted || task.IsCanceled)
                {
                    Debug.Log(task.Exception.ToString());
                }
                else
                {
                    StorageMetadata metadata = task.Result;
                }
            });

        }

        #region Data Structures

        /// <summary>
        /// Base for every entry type; TimeStamp is seconds since recording began, as computed
        /// above.
        /// </summary>
        [Serializable]
        public class RecordEntry
        {
            public float TimeStamp;
        }

        [Serializable]
        public class ExecutableRecord : RecordEntry
        {
            public string Action;
            public string Actor;
            public string Target;
        }

        [Serializable]
        public class MissionRecord : RecordEntry
        {
            public string Text;
            public string Status;
        }

        [Serializable]
        public class GameStateRecord : RecordEntry
        {
            public string Action;
            public float GameSpeed;
        }

        [Serializable]
        public class LectureFlowRecord : RecordEntry
        {
            public string Action;
            public string Name;
        }

        [Serializable]
        public class Record
        {
            public List<ExecutableRecord> Executables;

            public List<MissionRecord> Missions;

            public List<GameStateRecord> GameStates;

            public List<LectureFlowRecord> LectureFlows;

            /// <summary>
            /// The lists are created here so the Add calls never see null. XmlSerializer also
            /// relies on this parameterless constructor.
            /// </summary>
            public Record()
            {
                Executables = new List<ExecutableRecord>();
                Missions = new List<MissionRecord>();
                GameStates = new List<GameStateRecord>();
                LectureFlows = new List<LectureFlowRecord>();
            }
        }

        #endregion
    }
}
