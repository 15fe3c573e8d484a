/*
 * Builds UnityEngine WWW requests for the game's server API from string templates whose {0} is the
 * base address held in _url, and returns each request to the caller without waiting on it. POST
 * calls turn an anonymous object or a small transfer class into JSON with LitJson, encode it as
 * UTF-8 and set a JSON Content-Type header. The static constructor picks local mode, in which user
 * data and level progress are read from JSON files in a Save folder under
 * Application.persistentDataPath, and default files are written when they are missing. Callers
 * start a request, wait for it to finish, and can then pass it to a Process method that returns a
 * WebResult subclass holding either parsed data or the error text. The classes after ApiManager
 * are the JSON bodies and result types those methods send and return.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Assets.Scripts.UI;
using LitJson;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    /// <summary>
    /// Facade server API calls
    /// </summary>
    public static class ApiManager
    {
        #region Url/Path Constants
        /// <summary>
        /// Each template is filled by string.Format in its matching method: {0} takes _url, and
        /// templates with {1} also take an id such as a scenario id, user id or game id.
        /// </summary>
        private const string PlayabilityCheckUrl = "http://{0}/api/Game/GetKristalPikselDemoPlayable";
        private const string ScenarioXmlUrl = "http://{0}/odata/Scenarios({1})/GetScenarioXml";
        private const string ScenarioImageUrl = "http://{0}/odata/Scenarios({1})/GetScenarioImage";
        private const string ScenarioLogUrl = "http://{0}/odata/GameLogs";
        private const string GameErrorLogUrl = "http://{0}/odata/GameLogs(0)/LogError";

        private const string PersonalDataUrl = "http://{0}/odata/PersonalDatas('{1}')/";
        private const string GetSaveUrl = "http://{0}/odata/SaveLogs({1})/";
        private const string SendSaveUrl = "http://{0}/odata/SaveLogs/";

        #region New API

        private const string CreateGameUrl = "http://{0}/api/Game/GetNewGame";
        private const string CreateSessionUrl = "http://{0}/api/Game/GetNewSession?uid={1}";
        private const string GetOnlineGamesUrl = "http://{0}/api/Game/GetOnlineGames?uid={1}";

        private const string GetScenarioListUrl = "http://{0}/api/Game/GetOrderedScenarios";
        private const string GetScenarioVersionUrl = "http://{0}/odata/Scenarios({1})/GetScenarioVersion";
        private const string GetScenarioListOfUserUrl = "http://{0}/api/Game/GetAppointmentScenarios/{1}";

        private const string GetUserDataUrl = "http://{0}/api/Game/GetUserData";
        private const string GetExternalUserDataUrl = "http://{0}/api/Game/GetExternalUserData";
        private const string CheckExpirationUrl = "http://{0}/api/Game/CheckExpiration";
        private const string CheckUserDataUrl = "http://{0}/api/Game/CheckUserData";
        /// <summary>
        /// Unlike the other templates, its {0} is the uid and not the base address, so
        /// SendConfirmationMail builds the URL without _url.
        /// </summary>
        private const string SendConfirmationMailUrl = "www.classroom.example/Account/SendConfirmationMail?uid={0}";
        private const string GetUserMultiplayerRequestDataUrl = "http://{0}/api/Game/GetUserMultiplayerRequestData?uid={1}";
        private const string GetUserMultiplayerPermissionDataUrl = "http://{0}/api/Game/GetUserMultiplayerPermissionData?uid={1}";
        private const string GetUserProgressUrl = "http://{0}/api/Game/GetUserProgress?uid={1}";


        private const string PostEvalDataUrl = "http://{0}/api/Game/SaveEvaluationForm/";
        private const string PostEvalLogDataUrl = "http://{0}/api/EvaluationLogs/SaveEvaluationLog/";
        private const string PostFeedbackUrl = "http://{0}/api/Game/SaveFeedback/";
        private const string PostProgressUrl = "http://{0}/api/Game/SaveProgress/";
        private const string PostGameStartedUrl = "http://{0}/api/Game/GameStarted/{1}";
        private const string PostMultiplayerRequestUrl = "http://{0}/api/Game/RequestMultiplayer";

        private const string PostReportMailUrl = "http://{0}/api/Game/SendReportMail/";
        private const string ExternalLoginUrl = "http://{0}/api/Game/ExternalLogin/";


        private const string UserData = "{0}/Save/UserData.json";
        private const string UserProgress = "{0}/Save/UserProgress.json";
        #endregion

        private static string _url;
        /// <summary>
        /// Decides whether GetExternalUserData, GetUserProgress and SendProgress talk to the server
        /// or read and write the local JSON files.
        /// </summary>
        private static bool _isLocal;
        /// <summary>
        /// Plain directory used for File reads and writes; it is assigned only in the local branch
        /// of the static constructor.
        /// </summary>
        private static string _path;
        #endregion

        /// <summary>
        /// Runs once, before the first use of any ApiManager member. Creating the Save folder here
        /// lets the later File.Create and WriteAllText calls on Save paths succeed, because those
        /// calls do not create missing directories.
        /// </summary>
        static ApiManager()
        {
            _isLocal = true;

            if (_isLocal)
            {
                _url = "file://" + Application.persistentDataPath;
                _path = Application.persistentDataPath;
                if (!Directory.Exists(Application.persistentDataPath + "/Save"))
                {
                    Directory.CreateDirectory(Application.persistentDataPath + "/Save");
                }
            }
            else
            {
                _url = InterLevelData.AppConfig.ApiIp;
            }
        }

        /// <summary>
        /// Plain GET with no body; the caller reads the outcome from the returned WWW once it is
        /// done.
        /// </summary>
        public static WWW IsPlayable()
        {
            var url = string.Format(PlayabilityCheckUrl, _url);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// Sends the email and password as a JSON body {"username":..,"password":..}. Because post
        /// data is supplied, WWW sends the request as a POST.
        /// </summary>
        public static WWW GetUserData(string uEmail, string password)
        {
            var encoding = new UTF8Encoding();
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(GetUserDataUrl, _url);
            var login = JsonMapper.ToJson(new { username = uEmail, password = password });
            return new WWW(url, encoding.GetBytes(login), headers);
        }

        public static WWW GetExternalUserData(string userName)
        {
            if (!_isLocal)
            {
                var encoding = new UTF8Encoding();
                var headers = new Dictionary<string, string>();
                headers.Add("Content-Type", "application/json");
                var url = string.Format(GetExternalUserDataUrl, _url);
                var login = JsonMapper.ToJson(new { username = userName, password = string.Empty });
                return new WWW(url, encoding.GetBytes(login), headers);
            }
            var dataUrl = string.Format(UserData, _url);
            var path = string.Format(UserData, _path);
            if (!File.Exists(path))
            {
                // This default profile is written only when the file is absent. It is serialized
                // with the same JsonMapper, so the JSON keys match the UserInfo property names.
                var userInfo = new UserInfo
                {
                    Id = "0123456789",
                    Name = "Demo",
                    Surname = "Kullanicisi",
                    Email = "demo@",
                    EmailConfirmed = true,
                    TrialDaysLeft = 14,
                    HasMultiplayerPermission = false
                };
                File.Create(path).Close();
                File.WriteAllText(path, JsonMapper.ToJson(userInfo));
            }
            return new WWW(dataUrl);
        }

        /// <summary>
        /// GET with no parameters; nothing about the user is added to the URL or sent as a body.
        /// </summary>
        public static WWW GetExpiration()
        {
            var url = string.Format(CheckExpirationUrl, _url);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// Posts only the username field, with no password, as a JSON body.
        /// </summary>
        public static WWW CheckUserData(string uEmail)
        {
            var encoding = new UTF8Encoding();

            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(CheckUserDataUrl, _url);
            var login = JsonMapper.ToJson(new { username = uEmail });
            var www = new WWW(url, encoding.GetBytes(login), headers);
            return www;

        }

        /// <summary>
        /// GET request built from the uid alone.
        /// </summary>
        public static WWW SendConfirmationMail(string uid)
        {
            var url = string.Format(SendConfirmationMailUrl, uid);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// Posts the username and the free-text info together as one JSON object.
        /// </summary>
        public static WWW PostMultiplayerRequest(string uEmail, string info)
        {
            var encoding = new UTF8Encoding();

            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(PostMultiplayerRequestUrl, _url);
            var req = JsonMapper.ToJson(new { username = uEmail, info = info });
            var www = new WWW(url, encoding.GetBytes(req), headers);
            return www;
        }

        /// <summary>
        /// The save is sent as GameId, GameTime and Data. Because saveStr is a string field, any
        /// JSON inside it is escaped rather than nested: {"a":1} becomes "Data":"{\"a\":1}".
        /// </summary>
        public static WWW PostSave(string gid, int time, string saveStr)
        {
            var sl = new {
                GameId = gid,
                GameTime = time,
                Data = saveStr
            };
            var encoding = new UTF8Encoding();
            var json = JsonMapper.ToJson(sl);
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(SendSaveUrl, _url);
            var www = new WWW(url, encoding.GetBytes(json), headers);
            return www;
        }

        /// <summary>
        /// The save id goes inside the OData key parentheses: 7 gives SaveLogs(7)/.
        /// </summary>
        public static WWW GetSave(int saveId)
        {
            var url = string.Format(GetSaveUrl, _url, saveId);
            var www = new WWW(url);
            return www;
        }


        /// <summary>
        /// GET with no body.
        /// </summary>
        public static WWW GetScenarioList()
        {
            var url = string.Format(GetScenarioListUrl, _url);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// The uid is appended as the last path segment of the URL.
        /// </summary>
        public static WWW GetScenarioListOfUser(string uid)
        {
            var url = string.Format(GetScenarioListOfUserUrl, _url, uid);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// The uid goes into the query string; this is a plain GET.
        /// </summary>
        public static WWW GetMultiplayerRequestInfo(string uid)
        {
            var url = string.Format(GetUserMultiplayerRequestDataUrl, _url, uid);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// Same pattern as GetMultiplayerRequestInfo, but it uses the permission template.
        /// </summary>
        public static WWW GetMultiplayerPermissionInfo(string uid)
        {
            var url = string.Format(GetUserMultiplayerPermissionDataUrl, _url, uid);
            var www = new WWW(url);
            return www;
        }
        public static WWW GetUserProgress(string userid)
        {
            if (!_isLocal)
            {
                var url = string.Format(GetUserProgressUrl, _url, userid);
                return new WWW(url);
            }
            var dataurl = string.Format(UserProgress, _url);
            var path = string.Format(UserProgress, _path);
            if (!File.Exists(path))
            {
                // The LevelInfos constructor sets Infos to an empty list, so the new file holds an
                // empty Infos array rather than null.
                var levelInfos = new LevelInfos();
                File.Create(path).Close();
                File.WriteAllText(path, JsonMapper.ToJson(levelInfos));
            }
            return new WWW(dataurl);
        }

        /// <summary>
        /// The scenario id fills the OData key, for example 12 gives Scenarios(12).
        /// </summary>
        public static WWW GetVersion(int scenarioId)
        {
            var url = string.Format(GetScenarioVersionUrl, _url, scenarioId);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// Posts a fixed JSON body and sets both Content-Type and Accept to JSON. The scenario id
        /// appears only in the URL key, and the URL is logged before the request is created.
        /// </summary>
        public static WWW CallXml(int scenarioId)
        {
            var encoding = new UTF8Encoding();

            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            headers.Add("Accept", "application/json");
            var url = string.Format(ScenarioXmlUrl, _url, scenarioId);
            Console.Log(string.Concat("Requesting scenario xml from url: [", url,"]", " scenario id : [", scenarioId, "]"));
            return new WWW(url, encoding.GetBytes("{\"userId\":\"sample.jpg\"}"), headers);

        }

        /// <summary>
        /// ".jpg" is appended to textureName, so callers pass the name without an extension:
        /// "intro" becomes imageName "intro.jpg", while "intro.jpg" would become "intro.jpg.jpg".
        /// </summary>
        public static WWW CallImage(string sid, string textureName)
        {
            var encoding = new UTF8Encoding();
            var data = JsonMapper.ToJson(new { imageName = textureName + ".jpg" });
            
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            
            var url = string.Format(ScenarioImageUrl, _url, sid);
            
            Console.Log(string.Concat("Requesting scenario image from url: [", url, "]", " image name : [", textureName, "]"));
            return new WWW(url, encoding.GetBytes(data), headers);
            
        }

        /// <summary>
        /// The game log is posted to the GameLogs collection. specList is serialized as a JSON
        /// array, and recordJson is sent as a string under the SinavModu key, so it is escaped
        /// rather than nested.
        /// </summary>
        public static WWW SendGameLogs(int gameId, string playerId, List<string> specList, string recordJson, string report)
        {
            var wrapper = new
            {
                GameId = gameId,
                OwnerUserId = playerId,
                SpecList = specList,
                SinavModu = recordJson,
                Report = report
            };

            Debug.Log("sending logs with gameId :" + gameId);
            var encoding = new UTF8Encoding();
            var json = JsonMapper.ToJson(wrapper);
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(ScenarioLogUrl, _url);
            return new WWW(url, encoding.GetBytes(json), headers);
        }

        /// <summary>
        /// error is sent under the type key and message under errorLog; the request is logged
        /// before it is created.
        /// </summary>
        public static WWW LogGameError(string error, string message)
        {
            var encoding = new UTF8Encoding();
            var json = JsonMapper.ToJson(new { type = error, errorLog = message });
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(GameErrorLogUrl, _url);
            Console.Log(string.Concat("Sending log error to url: [",url,"]"," error : [",error,"]"," message : [", message, "]"));
            var www = new WWW(url, encoding.GetBytes(json), headers);
            return www;
        }

        /// <summary>
        /// The playerId is placed inside single quotes in the OData key: abc gives
        /// PersonalDatas('abc')/.
        /// </summary>
        public static WWW GetPlayerData(string playerId)
        {
            var url = string.Format(PersonalDataUrl, _url, playerId);
            var www = new WWW(url);
            return www;
        }

        /// <summary>
        /// Expects a finished request from GetPlayerData. A non-empty error returns at once, so the
        /// text is not parsed. Otherwise Name and Surname are read from the top-level JSON object,
        /// and Id is taken from the playerId argument rather than from the response.
        /// </summary>
        public static PlayerInfoResult ProcessPlayerData(WWW data, string playerId)
        {
            if (!string.IsNullOrEmpty(data.error))
                return new PlayerInfoResult(data.error);

            var jsonData = JsonMapper.ToObject(data.text);

            return new PlayerInfoResult(new PlayerInfo
            {
                Id = playerId,
                Name = jsonData["Name"].GetString(),
                Surname = jsonData["Surname"].GetString()
            });
        }

        #region NewApi
        /// <summary>
        /// scid is parsed with int.Parse before any request is built, so a null or non-numeric id
        /// throws and no request is created. SessionId is read from InterLevelData when this method
        /// runs, so whatever session is stored there at that moment is sent.
        /// </summary>
        public static WWW CreateGame(string usrId, string scid, string roomName, string title, string description)
        {
            var url = string.Format(CreateGameUrl, _url);

            var headers = new Dictionary<string, string>
            {
                {"Content-Type", "application/json"}
            };

            var wrapper = new
            {
                UserId = usrId,
                SessionId = InterLevelData.SessionId,
                ScenarioId = int.Parse(scid),
                RoomName = roomName,
                Title = title
            };



            var encoding8 = new UTF8Encoding();
            var b = encoding8.GetBytes(JsonMapper.ToJson(wrapper));

            return new WWW(url, b, headers);
        }

        /// <summary>
        /// The uid travels in the query string. The one-byte body, a single zero byte, exists so
        /// that WWW sends a POST, since WWW uses POST whenever post data is given.
        /// </summary>
        public static WWW CreateSession(string usrId)
        {
            var url = string.Format(CreateSessionUrl, _url,usrId);

            var headers = new Dictionary<string, string>
            {
                {"Content-Type", "application/json"}
            };
            return new WWW(url, new byte[1], headers);
        }
        /// <summary>
        /// On success LitJson maps the response object onto GameInfo by matching JSON keys to
        /// property names.
        /// </summary>
        public static CreateGameResult ProcessCreateGame(WWW data)
        {
            if (!string.IsNullOrEmpty(data.error))
                return new CreateGameResult(data.error);

            return new CreateGameResult(JsonMapper.ToObject<GameInfo>(data.text));
        }

        /// <summary>
        /// Only an Accept header is set. The one-byte body makes this a POST even though all its
        /// data is in the query string.
        /// </summary>
        public static WWW GetOnlineGames(string uid)
        {
            var url = string.Format(GetOnlineGamesUrl, _url, uid);

            var headers = new Dictionary<string, string>
            {
                {"Accept", "application/json"}
            };
            
            return new WWW(url, new byte[1], headers);
        }

        /// <summary>
        /// The response must be a top-level JSON array, and each element is mapped to a GameInfo.
        /// </summary>
        public static OnlineGamesResult ProcessOnlineGames(WWW data)
        {
            if (!string.IsNullOrEmpty(data.error))
                return new OnlineGamesResult(data.error);

            return new OnlineGamesResult(JsonMapper.ToObject<List<GameInfo>>(data.text));
        }


        /// <summary>
        /// The dictionary's values are joined with commas in its enumeration order, and the keys
        /// are dropped. Example: {"q1":"3","q2":"5"} gives "3,5", and an empty dictionary gives an
        /// empty string.
        /// </summary>
        public static WWW SendEvalInfo(Dictionary<string, string> tupleList, string uid, string gameId)
        {

            var encoding = new UTF8Encoding();
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(PostEvalDataUrl, _url);
            var w = new EvaluationInfo
            {
                EvalData = string.Join(",", tupleList.Values.Select(x=>x).ToArray()),
                UserId = uid,
                GameId = gameId
            };
            return new WWW(url,encoding.GetBytes(JsonMapper.ToJson(w)),headers);
        }

        /// <summary>
        /// Builds the same EvaluationInfo as SendEvalInfo but nests it inside an EvaluationLogInfo.
        /// It is posted to the evaluation log endpoint instead.
        /// </summary>
        public static WWW SendEvalLogs(Dictionary<string, string> tupleList, string uid, string gameId)
        {
            var encoding = new UTF8Encoding();
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(PostEvalLogDataUrl, _url);
            var w = new EvaluationInfo
            {
                EvalData = string.Join(",", tupleList.Values.Select(x=>x).ToArray()),
                UserId = uid,
                GameId = gameId
            };
            // Time is the device's local time from DateTime.Now, taken when this method runs.
            var logInfo = new EvaluationLogInfo
            {
                EvalData = w,
                GameId = gameId,
                OwnerUserId = uid,
                Time = System.DateTime.Now
            };
            return new WWW(url, encoding.GetBytes(JsonMapper.ToJson(logInfo)), headers);
        }

        /// <summary>
        /// Logs the user id and text, then posts them. Its URL host is the fixed argument given to
        /// string.Format, not _url.
        /// </summary>
        public static WWW SendFeedback(string userId, string feedbackTxt)
        {
            Debug.Log("sending feedback usrId: " + userId + " text: " + feedbackTxt);
            var feedback = new
            {
                UserId = userId,
                Feedback = feedbackTxt
            };
            var encoding = new UTF8Encoding();
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(PostFeedbackUrl, "api.classroom.example");
            return new WWW(url,encoding.GetBytes(JsonMapper.ToJson(feedback)),headers);
        }

        /// <summary>
        /// In server mode it posts the LevelInfo as JSON. In local mode it merges the entry into
        /// InterLevelData.AppConfig.LevelInfos and writes the whole list to UserProgress.json. That
        /// list must already be loaded, or a NullReferenceException is thrown.
        /// </summary>
        public static WWW SendProgress(LevelInfo info)
        {
            if (!_isLocal)
            {
                var encoding = new UTF8Encoding();
                var headers = new Dictionary<string, string>();
                headers.Add("Content-Type", "application/json");
                var url = string.Format(PostProgressUrl, _url);
                return new WWW(url, encoding.GetBytes(JsonMapper.ToJson(info)), headers);
            }
            // Entries are matched by Level. Example: with a stored entry for Level 2 with Score
            // 40, an incoming Level 2 with Score 75 only changes Score to 75. An incoming Level 3
            // is appended as a new entry. If several entries share a Level, only the first is
            // updated.
            var currentInfo = InterLevelData.AppConfig.LevelInfos.Infos.FirstOrDefault(l => l.Level == info.Level);
            if (currentInfo == null)
            {
                InterLevelData.AppConfig.LevelInfos.Infos.Add(info);
            }
            else
            {
                currentInfo.Score = info.Score;
            }
            // The file is overwritten with the full in-memory list, not only the changed entry, so
            // the file and AppConfig stay the same after each call.
            var user = string.Format(UserProgress, _path);
            var file = JsonMapper.ToJson(InterLevelData.AppConfig.LevelInfos);
            File.WriteAllText(user, file);

            // Local mode still returns a WWW, built with an empty URL, once the file has been
            // written.
            return new WWW(string.Empty);
        }

        /// <summary>
        /// The game id is the last path segment. The one-byte body makes WWW send this as a POST.
        /// </summary>
        public static WWW PostGameStarted(int gameId)
        {
            var url = string.Format(PostGameStartedUrl, _url, gameId);

            var headers = new Dictionary<string, string>
            {
                { "Accept", "application/json" }
            };
            return new WWW(url, new byte[1], headers);

        }

        /// <summary>
        /// UserId comes from InterLevelData.AppConfig.UserInfo, so user info must be loaded before
        /// this call, or a NullReferenceException is thrown.
        /// </summary>
        public static WWW SendReportMail(string report,string reportName)
        {
            var encoding = new UTF8Encoding();
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(PostReportMailUrl, _url);
            var repMail = new ReportMail
            {
                UserId = InterLevelData.AppConfig.UserInfo.Id,
                Report = report,
                ReportName = reportName
            };
            return new WWW(url, encoding.GetBytes(JsonMapper.ToJson(repMail)), headers);
        }

        /// <summary>
        /// The ExternalLoginInfo is serialized as it is, so its property names become the JSON
        /// keys.
        /// </summary>
        public static WWW ExternalLogin(ExternalLoginInfo info)
        {
            var encoding = new UTF8Encoding();
            var headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            var url = string.Format(ExternalLoginUrl, _url);
            return new WWW(url,encoding.GetBytes(JsonMapper.ToJson(info)), headers);

        }

        #endregion

    }

    /// <summary>
    /// Request body for ExternalLogin; LitJson uses these property names as the JSON keys.
    /// </summary>
    public class ExternalLoginInfo
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Surname { get; set; }
    }

    /// <summary>
    /// Request body for SendReportMail.
    /// </summary>
    public class ReportMail
    {
        public string UserId { get; set; }
        public string Report { get; set; }
        public string ReportName { get; set; }
    }

    /// <summary>
    /// Request body for SendEvalInfo; EvalData holds the comma-joined answer values.
    /// </summary>
    public class EvaluationInfo
    {
        public string GameId { get; set; }

        public string UserId { get; set; }

        public string EvalData { get; set; }
    }

    /// <summary>
    /// Request body for SendEvalLogs, with the EvaluationInfo nested as an object under EvalData.
    /// </summary>
    public class EvaluationLogInfo
    {
        public string GameId { get; set; }
        public string OwnerUserId { get; set; }

        public EvaluationInfo EvalData { get; set; }
        public System.DateTime Time { get; set; }

    }

    /// <summary>
    /// Target type for ProcessCreateGame and ProcessOnlineGames; LitJson fills it by matching JSON
    /// keys to these property names.
    /// </summary>
    public class GameInfo
    {
        public int GameInfoId { get; set; }
        public string RoomName { get; set; }
        public string ApplicationUserId { get; set; }
        public int ScenarioId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// OnlineGames is set only by the list constructor and stays null when the error constructor is
    /// used.
    /// </summary>
    public  class OnlineGamesResult : WebResult
    {
        public OnlineGamesResult(List<GameInfo> games)
        {
            OnlineGames = games;
        }

        public OnlineGamesResult(string error)
        {
            Error = error;
        }

        public List<GameInfo> OnlineGames { get; set; }

    }

    /// <summary>
    /// GameInfo is set only by the success constructor; after the error constructor it stays null
    /// and IsSuccessful is false.
    /// </summary>
    public class CreateGameResult : WebResult
    {
        public CreateGameResult(GameInfo game)
        {
            GameInfo = game;
        }

        public CreateGameResult(string error)
        {
            Error = error;
        }



        public GameInfo GameInfo { get; set; }

    }

    /// <summary>
    /// Player stays null on error; on success its Id comes from the playerId passed to
    /// ProcessPlayerData.
    /// </summary>
    public class PlayerInfoResult : WebResult
    {
        public PlayerInfoResult(PlayerInfo player)
        {
            Player = player;
        }

        public PlayerInfoResult(string error)
        {
            Error = error;
        }

        public PlayerInfo Player { get; set; }
    }

    /// <summary>
    /// Base type for the result classes: success is worked out from Error alone. Example: null or
    /// "" gives IsSuccessful true, and "404 Not Found" gives false.
    /// </summary>
    public class WebResult
    {
        public string Error { get; set; }

        public bool IsSuccessful
        {
            get { return string.IsNullOrEmpty(Error); }
        }
    }

    /// <summary>
    /// Shape of UserProgress.json and of AppConfig.LevelInfos; SendProgress writes this object to
    /// disk.
    /// </summary>
    public class LevelInfos
    {
        public LevelInfos()
        {
            Infos = new List<LevelInfo>();
        }
        public List<LevelInfo> Infos { get; set; }
    }

    /// <summary>
    /// One entry per Level in the local merge. Only Score is replaced on an update, so the
    /// LevelInfoId and ApplicationUserId of the stored entry are kept.
    /// </summary>
    public class LevelInfo
    {
        public int LevelInfoId { get; set; }
        public string ApplicationUserId { get; set; }
        public int Level { get; set; }
        public float Score { get; set; }
    }
}
