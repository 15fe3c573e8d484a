/*
 * Loads and saves the scenario XML: the Visuals catalog, game states, scenario environments and
 * lesson flows, each from a file path or, for most, from an XML string. Loading an environment
 * hands it whatever Visuals currently holds, so LoadAssets should run first or the environment
 * receives null. Loaded game states pass through CheckGameState, which tops up the rewarding
 * actions, fills the available lessons and chooses the flow. Saves serialize to a string and
 * replace the text "utf-16" with "utf-8" before writing.
 */
using ScenarioManagerLibrary.Common;
using ScenarioManagerLibrary.CommonNamespace;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ScenarioManagerLibrary
{
    public class ScenarioManager
    {
        public Visuals Visuals { get; set; }

        /// <summary>
        /// Replaces Visuals with the file's contents. The `as` cast gives null instead of throwing
        /// if the result is not a Visuals, and malformed XML makes XmlSerializer throw
        /// InvalidOperationException.
        /// </summary>
        public void LoadAssets(string assetsXmlPath)
        {
            using (var fs = new FileStream(assetsXmlPath, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Visuals));
                Visuals = (xmlSerializer.Deserialize(fs) as Visuals);
            }
        }

        /// <summary>
        /// Works like LoadAssets, but reads from the stream that Util.GenerateStreamFromString
        /// builds from the text.
        /// </summary>
        public void LoadAssetsByStr(string xmlString)
        {
            using (var reader = Util.GenerateStreamFromString(xmlString))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Visuals));
                Visuals = (xmlSerializer.Deserialize(reader) as Visuals);
            }
        }

        /// <summary>
        /// A null result throws here. CheckGameState then changes the state in place before it is
        /// returned.
        /// </summary>
        public GameState LoadGameState(string stateXmlPath)
        {
            using (var fs = new FileStream(stateXmlPath, FileMode.Open, FileAccess.Read))
            {
                GameState state = ScenarioComponent<GameState>.Deserialize(fs);
                if (state == null)
                {
                    throw new Exception("GameState is null");
                }
                CheckGameState(state);
                return state;
            }
        }

        /// <summary>
        /// Unlike the file variant, this returns a null result as null, because CheckGameState
        /// returns early on null.
        /// </summary>
        public GameState LoadGameStateByStr(string xmlStr)
        {
            GameState state = ScenarioComponent<GameState>.Deserialize(xmlStr);
            CheckGameState(state);
            return state;
        }

        /// <summary>
        /// Before returning, fills the environment's AI defaults and then attaches the manager's
        /// current Visuals. The result is not null-checked, so a null deserialization fails at
        /// SetAiDefaults.
        /// </summary>
        public ScenarioEnvironment LoadScenarioEnvironment(string xmlPath)
        {
            using (var fs = new FileStream(xmlPath, FileMode.Open, FileAccess.Read))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ScenarioEnvironment));
                ScenarioEnvironment env = (xmlSerializer.Deserialize(fs) as ScenarioEnvironment);
                env.SetAiDefaults();
                env.SetVisuals(this.Visuals);
                return env;
            }
        }

        public ScenarioEnvironment LoadScenarioEnvironmentByStr(string xmlStr)
        {
            using (var reader = Util.GenerateStreamFromString(xmlStr))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(ScenarioEnvironment));
                ScenarioEnvironment env = (xmlSerializer.Deserialize(reader) as ScenarioEnvironment);
                env.SetAiDefaults();
                env.SetVisuals(this.Visuals);
                return env;
            }
        }

        /// <summary>
        /// Replace rewrites every occurrence of "utf-16" in the text, not just the declaration.
        /// File.WriteAllText without an encoding writes UTF-8, so the file's bytes match the
        /// rewritten declaration.
        /// </summary>
        public void SaveGameState(GameState gs, string fp)
        {
            var xml = gs.Serialize().Replace("utf-16", "utf-8");
            File.WriteAllText(fp, xml);
        }

        public void SaveScenarioEnvironment(ScenarioEnvironment env, string fp)
        {
            // A StringWriter reports UTF-16, so the serializer declares encoding="utf-16". The
            // replacement makes the declaration agree with the UTF-8 file.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ScenarioEnvironment));
            using (var sw = new StringWriter())
            {
                xmlSerializer.Serialize(sw, env);

                string xml = sw.ToString().Replace("utf-16", "utf-8");

                File.WriteAllText(fp, xml);
            }
        }

        /// <summary>
        /// Normalizes a loaded state in place. First, for each StudentAction type it creates an
        /// instance and adds it to the rewarding actions unless one of exactly that type is already
        /// present. Configured instances are kept and no type is added twice. Each type needs a
        /// parameterless constructor for Activator.CreateInstance.
        /// </summary>
        private void CheckGameState(GameState gs)
        {
            if (gs == null)
            {
                return;
            }
            foreach (var type in StudentAction.Types)
            {
                BaseAction action = (BaseAction)Activator.CreateInstance(type);
                if (gs.Scenario.RewardingSettings.Actions.All(x => x.GetType() != action.GetType()))
                {
                    gs.Scenario.RewardingSettings.Actions.Add(action);
                }
            }

            // Applies the same add-if-absent rule to TeacherFocus.
            if (gs.Scenario.RewardingSettings.Actions.All(x => x.GetType() != typeof(TeacherFocus)))
            {
                gs.Scenario.RewardingSettings.Actions.Add((BaseAction)Activator.CreateInstance(typeof(TeacherFocus)));
            }

            // Maps each intro lesson name to the TeacherAction type with that Name; First throws
            // InvalidOperationException if no type matches. The type is appended to
            // AvailableLessons only when the rewarding actions hold an instance of exactly that
            // type. AvailableLessons is appended to, not cleared.
            foreach (var lesson in gs.Scenario.LecturePlan.IntroLessons)
            {
                var lessonType = TeacherAction.Types.First(x => x.Name == lesson);
                if (gs.Scenario.RewardingSettings.Actions.FirstOrDefault(x => x.GetType() == lessonType) != null)
                    gs.Scenario.LecturePlan.AvailableLessons.Add(lessonType);
            }
            // Applies the same matching to mid lessons, after all intro lessons.
            foreach (var lesson in gs.Scenario.LecturePlan.MidLessons)
            {
                var lessonType = TeacherAction.Types.First(x => x.Name == lesson);
                if (gs.Scenario.RewardingSettings.Actions.FirstOrDefault(x => x.GetType() == lessonType) != null)
                    gs.Scenario.LecturePlan.AvailableLessons.Add(lessonType);
            }
            // Applies the same matching to end lessons, so AvailableLessons ends up in intro, mid,
            // end order.
            foreach (var lesson in gs.Scenario.LecturePlan.EndLessons)
            {
                var lessonType = TeacherAction.Types.First(x => x.Name == lesson);
                if (gs.Scenario.RewardingSettings.Actions.FirstOrDefault(x => x.GetType() == lessonType) != null)
                    gs.Scenario.LecturePlan.AvailableLessons.Add(lessonType);
            }

            // A predefined flow becomes Flow as the same object, so later edits to Flow also
            // change PredefinedFlow. Without one, the loaded flow's lecture actions are emptied.
            if (gs.Scenario.PredefinedFlow != null)
            {
                gs.Scenario.Flow = gs.Scenario.PredefinedFlow;
            }
            else
            {
                gs.Scenario.Flow.LectureActions.Clear();
            }
        }

        /// <summary>
        /// Writes only the scenario's current Flow, with the same declaration replacement.
        /// </summary>
        public void SaveLessonPlan(GameState state, string path)
        {
            File.WriteAllText(path, state.Scenario.Flow.Serialize().Replace("utf-16", "utf-8"));
        }

        /// <summary>
        /// Returns the flow without attaching it to any state, and throws if deserialization gives
        /// null.
        /// </summary>
        public LectureFlow LoadLessonPlan(String path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                LectureFlow flow = ScenarioComponent<LectureFlow>.Deserialize<LectureFlow>(fs);
                if (flow == null)
                {
                    throw new Exception("Flow is null");
                }
                return flow;
            }
        }

    }
}
