/*
 * Lists saved .csr report files as rows in a scroll view and opens a chosen one in ScoreView.
 * OnEnable rebuilds the list each time the view is shown: it drops the old active rows and adds
 * one row per file. It then pads the list with blank rows until the viewport is full and tints
 * every row from a colour cycle. LoadReport reads a file whose first ten bytes hold a decimal
 * length, and the JSON report starts that many characters past the header.
 */
using System.IO;
using Assets.Scripts;
using Assets.Scripts.Managers;
using LitJson;
using ScenarioManagerLibrary.LocalizationNamespace;
using UnityEngine;
using UnityEngine.UI;

namespace Plugins.Scripts.UI.Mobile
{
    public class ReportsView : MonoBehaviour
    {
        [SerializeField]
        ScrollRect _elementsScroll = null;
        [SerializeField]
        Color[] _colors = null;
        [SerializeField, Space(10)]
        GameObject _elementPrefab = null;
        [SerializeField, Header("Response Panel")]
        GameObject _sendPanel = null;
        [SerializeField]
        Button _okButton = null;
        [SerializeField]
        Text _saveResponseText = null;
        public ScoreView ScoreView;
        private void Awake()
        {
            // The template stays inactive; OnEnable destroys only active children of the content,
            // and every row it creates is activated explicitly.
            _elementPrefab.SetActive(false);

            _okButton.onClick.AddListener(() =>
            {
                _sendPanel.SetActive(false);
            });
        }
        private void OnEnable()
        {
            //clear old
            var children = _elementsScroll.content;
            foreach (Transform child in children)
            {
                if (child.gameObject.activeSelf)
                {
                    Destroy(child.gameObject);
                }
            }
            
            var i = 0;
            if (Directory.Exists(KarmaUtils.ReportsSaveDir))
            {
                var saveFiles = Directory.GetFiles(KarmaUtils.ReportsSaveDir, "*.csr");
                foreach (var saveFile in saveFiles)
                {
                    var summary = KarmaUtils.LoadReportSummary(saveFile);
                    // Each report is parsed once, here, and the click handler below shows this
                    // already-loaded object; LoadReport returns null for a missing or invalid
                    // file.
                    var report = LoadReport(saveFile);
                    var reportElement = Instantiate(_elementPrefab, _elementsScroll.content, false).transform;
                    reportElement.gameObject.SetActive(true);
                    reportElement.GetChild(0).GetComponentInChildren<Text>().text = Path.GetFileNameWithoutExtension(saveFile);
                    reportElement.GetChild(1).GetComponentInChildren<Text>().text = summary.Date;

                    //open report
                    var _path = saveFile;
                    reportElement.GetChild(2).GetComponentInChildren<Button>().onClick.AddListener(() =>
                    {
                        var j = File.ReadAllText(_path);
                        ScoreView.gameObject.SetActive(true);
                        ScoreView.SetResults(report, false);
                        
                    });
                    i++;
                }
            }

            // Filler rows are added until the rows' total height reaches the viewport height.
            // Example: row height 100, viewport 450 and 2 reports give fillers at i = 2, 3 and 4,
            // stopping at 500, so there are five rows in all.
            var h = _elementPrefab.transform.GetComponent<RectTransform>().sizeDelta.y;
            while (i*h < _elementsScroll.viewport.rect.size.y)
            {
                var reportElement = Instantiate(_elementPrefab, _elementsScroll.content, false).transform;
                reportElement.gameObject.SetActive(true);
                // Filler rows have their button hidden so they open nothing.
                reportElement.GetComponentInChildren<Button>().gameObject.SetActive(false);
                i++;
            }

            for (int j = 0; j < _elementsScroll.content.childCount; j++)
            {
                // Colours repeat by child index; with two colours, even rows take the first and
                // odd rows the second.
                _elementsScroll.content.GetChild(j).GetComponent<Image>().color = _colors[j % _colors.Length];
            }
        }
        private void SendReportMail(string report, string reportName)
        {
            ApiManager.SendReportMail(report, reportName);
            OpenResponsePanel();
        }
        private void OpenResponsePanel()
        {
            _sendPanel.SetActive(true);
            _saveResponseText.text = Localizer.Instance.GetString(StringId.SendReportDescription, InterLevelData.AppConfig.UserInfo.Email);
        }
        public static EndGameReport LoadReport(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            var reportLength = GetReportLength(path);
            if (reportLength < 0)
            {
                Debug.LogWarning("Invalid report");
                return null;
            }

            var json = File.ReadAllText(path);
            // The JSON must start past the ten header characters plus reportLength, with more than
            // one character left. Example: a length of 50 puts the start at index 60, so the text
            // needs at least 62 characters.
            if (reportLength + 10 >= json.Length - 1)
            {
                Debug.LogWarning("Invalid report");
                return null;
            }
            var r = JsonMapper.ToObject<EndGameReport>(new JsonReader(json.Substring(reportLength + 10)){TypeHinting = true});


            var GO = new GameObject();
            DontDestroyOnLoad(GO);

            return r;
        }
        private static int GetReportLength(string path)
        {
            // Only the first ten bytes are read and parsed as UTF-8 decimal text; a read error or
            // a non-integer header both give -1, which LoadReport rejects.
            var lengthArray = new byte[10];
            try
            {
                using (var file = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    file.Read(lengthArray, 0, lengthArray.Length);
                    file.Close();
                }
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return -1;
            }

            int reportLength;
            if (!System.Int32.TryParse(System.Text.Encoding.UTF8.GetString(lengthArray), out reportLength))
            {
                reportLength = -1;
            }
            return reportLength;
        }

    }
}
