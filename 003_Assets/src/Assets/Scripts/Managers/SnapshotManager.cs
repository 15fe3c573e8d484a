/*
 * Sends end-of-lecture logs to the server. OnLectureEnd filters out sessions that should not be
 * logged, then starts a coroutine. The coroutine serializes the game-state snapshot with LitJson
 * and the end-game report with Newtonsoft.Json, and passes both strings, the game id, the user id
 * and the spec id list to ApiManager.SendGameLogs. The snapshot is required, but a report that
 * fails to serialize is only logged and is sent as an empty string.
 */
using UnityEngine;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using System.Collections;
using LitJson;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace Assets.Scripts.Managers
{
    public class SnapshotManager : ISnapshotManager
    {
        private readonly UnityGameState _gameState;
        private readonly ApplicationConfig _appConfig;

        public SnapshotManager(ApplicationConfig appCon, UnityGameState unityGameState)
        {
            _gameState = unityGameState;
            _appConfig = appCon;
        }

        public void OnLectureEnd(List<string> specIds, EndGameReport report)
        {
            // The check reads the static InterLevelData rather than the injected fields. Custom
            // scenarios, isolated environments and the "Tutorial" tier return here without sending
            // anything.
            if (InterLevelData.UnityGameState.IsCustomScenario || InterLevelData.AppConfig.IsolatedEnvironment || InterLevelData.GameTier == "Tutorial")
            {
                return;
            }
            CoroutineStarter.StartCoroutine(SendAllSnapshots(specIds, report));
        }

        private IEnumerator SendAllSnapshots(List<string> specList, EndGameReport report)
        {
            var snapshot = new Snapshot(_gameState, report.LectureResult);
            string jsonTxt = string.Empty;
            try
            {
                jsonTxt = JsonMapper.ToJson(snapshot);
            }
            catch (Exception e)
            {
                Debug.LogError("Snapshot couldn't be serialized. Error : [" + e.Message + "] Inner message : [" + e.InnerException + "]");
            }
            // If snapshot serialization fails, jsonTxt stays empty and the whole send is
            // abandoned.
            if (string.IsNullOrEmpty(jsonTxt)) yield break;

            string reportJson = string.Empty;
            try
            {
                // TypeNameHandling.Auto writes a $type entry wherever a runtime type differs from
                // its declared type, so the report can be rebuilt polymorphically. The
                // replacements below rewrite the namespace and assembly names in those entries to
                // ScenarioManagerLibrary.
                var settings = new JsonSerializerSettings() { TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple, TypeNameHandling = TypeNameHandling.Auto, Formatting = Formatting.Indented };
                reportJson = JsonConvert.SerializeObject(report, settings);
                reportJson = Regex.Replace(reportJson, "Assets.Scripts", "ScenarioManagerLibrary");
                reportJson = Regex.Replace(reportJson, "Assembly-CSharp-firstpass", "ScenarioManagerLibrary");
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }

            var www = ApiManager.SendGameLogs(_gameState.GameId, _appConfig.UserInfo.Id, specList, jsonTxt, reportJson);
            yield return www;
        }
    }

}
