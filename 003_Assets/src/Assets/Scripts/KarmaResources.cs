/*
 * Maps two enums to Unity assets through one long-lived instance. The first instance's Awake
 * copies the inspector's resource pairs into a dictionary of ready objects. It then fills a table
 * of Resources-folder paths keyed by PrefabType; some paths carry {0} or {1} placeholders. The
 * static Load and LoadAll methods either return a ready object or format a path with the caller's
 * arguments and pass it to Resources.Load or Resources.LoadAll. Every static member except
 * LoadAll(string) reads the instance field, so calling one before that Awake has run throws
 * NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts
{
    public class KarmaResources : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance whose Awake runs and never reset in this class, so the static
        /// methods keep using that instance for the rest of the run.
        /// </summary>
        private static KarmaResources instance = null;

        /// <summary>
        /// Serializable so an array of these pairs can be filled in the inspector; Awake turns each
        /// pair into one LoadedResources entry.
        /// </summary>
        [Serializable]
        public struct KarmaResource
        {
            public ResourceType type;
            public UnityEngine.Object resource;
        }

        /// <summary>
        /// Read once in Awake and then set to null, so runtime code must go through LoadedResources
        /// instead.
        /// </summary>
        [SerializeField]
        private KarmaResource[] resources;

        /// <summary>
        /// Values are paths relative to a Resources folder, without file extension. Placeholders
        /// such as {0} are filled by string.Format in the Load overloads that take arguments, so
        /// the argument count must match the highest placeholder index.
        /// </summary>
        private readonly Dictionary<PrefabType, string> PrefabPaths = new Dictionary<PrefabType, string>();
        /// <summary>
        /// The asset objects themselves, not paths.
        /// </summary>
        private readonly Dictionary<ResourceType, UnityEngine.Object> LoadedResources = new Dictionary<ResourceType, UnityEngine.Object>();

        /// <summary>
        /// Runs the singleton check before loading anything, so only the first instance fills its
        /// dictionaries and later instances remove themselves.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                // Keeps the object across scene loads, so the paths and loaded objects stay
                // reachable after the scene that created it unloads.
                DontDestroyOnLoad(this);
            }
            else if (this != instance)
            {
                // Destroys only this component, not its GameObject. The return skips the loading
                // below, so a duplicate never fills dictionaries that the static methods would
                // never read.
                Destroy(this);
                return;
            }

            // Dictionary.Add throws ArgumentException if two inspector entries share a
            // ResourceType, which aborts Awake before any path is registered.
            foreach (var resource in resources)
            {
                LoadedResources.Add(resource.type, resource.resource);
            }
            resources = null;

            // None maps to a bare placeholder, so Load(PrefabType.None, "Textures/X") loads
            // "Textures/X" as a raw path. Calling Load(PrefabType.None) with no argument would
            // look up the literal path "{0}".
            PrefabPaths.Add(PrefabType.None, "{0}");
            PrefabPaths.Add(PrefabType.ActivityDetailButton, "Prefabs/UIPrefabs/ActivityDetailButton");
            PrefabPaths.Add(PrefabType.ActivityIconButton, "Prefabs/UIPrefabs/ActivityIconButton");
            PrefabPaths.Add(PrefabType.ArrowGreen, "Textures/UITextures/Arrow_Green");
            PrefabPaths.Add(PrefabType.ArrowRed, "Textures/UITextures/Arrow_Red");

            PrefabPaths.Add(PrefabType.BlackBoard, "Prefabs/UIPrefabs/BlackBoardPrefab");
            // Needs the one-argument overload; for example, arg0 "Foo" gives
            // "Prefabs/UIPrefabs/AppPrefabs/Foo".
            PrefabPaths.Add(PrefabType.BoardApp, "Prefabs/UIPrefabs/AppPrefabs/{0}");
            PrefabPaths.Add(PrefabType.BoardAppWrapper, "Prefabs/UIPrefabs/BoardAppWrapper");
            PrefabPaths.Add(PrefabType.BoardFolderIcon, "Textures/UIVisuals_old/Board/FolderIcon");
            PrefabPaths.Add(PrefabType.BoardIcon, "Textures/UIVisuals_old/Board/BoardIcon");

            PrefabPaths.Add(PrefabType.Button, "Prefabs/UIPrefabs/Button");
            PrefabPaths.Add(PrefabType.ButtonSound1, "Audio/butonses1");
            PrefabPaths.Add(PrefabType.ButtonSound2, "Audio/butonses2");

            PrefabPaths.Add(PrefabType.ClassAmbiance, "Audio/class_ambiance");
            PrefabPaths.Add(PrefabType.ClassStartBell, "Audio/schoolBell");
            PrefabPaths.Add(PrefabType.ClassroomStateVisual, "WebPlayerResources/{0}");
            PrefabPaths.Add(PrefabType.CursorCircle, "Textures/Cursor1");
            PrefabPaths.Add(PrefabType.CursorCircleHighlight, "Textures/Cursor2");
            PrefabPaths.Add(PrefabType.CursorDisabled, "Textures/UITextures/CursorPNGtextures/CursorDisabled");
            PrefabPaths.Add(PrefabType.CursorHighlighted, "Textures/UITextures/CursorPNGtextures/CursorHighlighted");
            PrefabPaths.Add(PrefabType.CursorLoading, "Textures/UITextures/CursorPNGtextures/CursorLoading");
            PrefabPaths.Add(PrefabType.CursorNormal, "Textures/UITextures/CursorPNGtextures/CursorNormal");
            PrefabPaths.Add(PrefabType.CursorStretch, "Textures/UITextures/CursorPNGtextures/HorizontalCursor");

            PrefabPaths.Add(PrefabType.DamageEquipmentBillboardIcon, "Textures/MisbehaviourIcons/DamageEquipment");
            PrefabPaths.Add(PrefabType.DefaultTexture, "Textures/UITextures/Ogretmen_Gorevler_Paneli_Carpili_Ikon");
            PrefabPaths.Add(PrefabType.DeskProps, "Prefabs/Props/DeskProps/DeskProps_{0}");
            // Has two placeholders, so it must be loaded with the two-argument overload. With the
            // one-argument overload, string.Format throws FormatException because index 1 has no
            // value.
            PrefabPaths.Add(PrefabType.DesktopItem, "Prefabs/{0}/{1}");
            PrefabPaths.Add(PrefabType.DestMarker, "Prefabs/DestinationMarker");
            PrefabPaths.Add(PrefabType.DrawOnBookBillboardIcon, "Textures/MisbehaviourIcons/DrawOnBook");

            PrefabPaths.Add(PrefabType.EthernetCableImage, "Textures/SmartBoardTextures/ethernet_cable");

            PrefabPaths.Add(PrefabType.FatihImage, "Tex");
            PrefabPaths.Add(PrefabType.FemaleLaughAudio1, "Audio/laugh_female01");
            PrefabPaths.Add(PrefabType.FemaleLaughAudio2, "Audio/giggle_female");
            PrefabPaths.Add(PrefabType.FemaleStudentBotRightImage, "Textures/UITextures/OgrenciKadinImage");
            PrefabPaths.Add(PrefabType.FlowEntry, "Prefabs/UIPrefabs/ScenarioSetup/FlowTab/FlowEntry");
            PrefabPaths.Add(PrefabType.Footstep, "Prefabs/FootstepDecal");

            PrefabPaths.Add(PrefabType.HdmiCableImage, "Textures/SmartBoardTextures/hdmi_cable");

            PrefabPaths.Add(PrefabType.KinectAvatar, "Prefabs/Teacher/KinectTeacher");
            PrefabPaths.Add(PrefabType.KinectController, "Prefabs/KinectController");

            PrefabPaths.Add(PrefabType.LaughBillboardIcon, "Textures/MisbehaviourIcons/Laugh");
            PrefabPaths.Add(PrefabType.LayoutButton, "Prefabs/UIPrefabs/ScenarioSetup/LayoutTab/LayoutButton");
            PrefabPaths.Add(PrefabType.LayoutSeat, "Prefabs/UIPrefabs/ScenarioSetup/LayoutTab/LayoutSeat");
            PrefabPaths.Add(PrefabType.LayoutSelectionTab, "Prefabs/UIPrefabs/ScenarioSetup/LayoutTab/LayoutSelectionTab");

            PrefabPaths.Add(PrefabType.LectureCheckTablets, "Textures/UITextures/SetupView/IconQuiz-01");
            PrefabPaths.Add(PrefabType.LectureEndStar, "Textures/UITextures/star");
            PrefabPaths.Add(PrefabType.LectureIconIntroDailyLife, "Textures/UITextures/SetupView/IconDailyLife-01");
            PrefabPaths.Add(PrefabType.LectureIconIntroHistory, "Textures/UITextures/SetupView/IconHistory-01");
            PrefabPaths.Add(PrefabType.LectureIconIntroNoWarmup, "Textures/UITextures/SetupView/IconTopic-01");
            PrefabPaths.Add(PrefabType.LectureIconIntroQuestion, "Textures/UITextures/SetupView/IconQuestion-01");
            PrefabPaths.Add(PrefabType.LectureIconMidBook, "Textures/UITextures/SetupView/IconBook-01");
            PrefabPaths.Add(PrefabType.LectureIconMidEbook, "Textures/UITextures/SetupView/IconEBook-01");
            PrefabPaths.Add(PrefabType.LectureIconMidGwAbstract, "Textures/UITextures/SetupView/IconTeamWork-01");
            PrefabPaths.Add(PrefabType.LectureIconMidGwConcrete, "Textures/UITextures/SetupView/IconMaterials-01");
            PrefabPaths.Add(PrefabType.LectureIconOutroHomework, "Textures/UITextures/SetupView/IconHomework-01");
            // Several keys may share one path, as these do; only the keys must be unique, since
            // Add throws on a repeated key.
            PrefabPaths.Add(PrefabType.LectureIconOutroQuiz, "Textures/UITextures/SetupView/IconQuiz-01");
            PrefabPaths.Add(PrefabType.LectureIconSendDoc, "Textures/UITextures/SetupView/IconQuiz-01");
            PrefabPaths.Add(PrefabType.LectureIconSendImage, "Textures/UITextures/SetupView/IconQuiz-01");
            PrefabPaths.Add(PrefabType.LectureIconShowImageOnBoard, "Textures/UITextures/SetupView/IconQuiz-01");
            PrefabPaths.Add(PrefabType.LessonFlowTab, "Prefabs/UIPrefabs/ScenarioSetup/FlowTab/LessonFlowTab");

            PrefabPaths.Add(PrefabType.LoadingScreen, "Prefabs/UIPrefabs/SiniftaLoadingLogo");
            PrefabPaths.Add(PrefabType.LobbyPlayerEntry, "Prefabs/UIPrefabs/LobbyPlayerEntry");

            PrefabPaths.Add(PrefabType.MakeNoiseBillboardIcon, "Textures/MisbehaviourIcons/MakeNoise");
            PrefabPaths.Add(PrefabType.MaleLaughAudio1, "Audio/laugh_male01");
            PrefabPaths.Add(PrefabType.MaleLaughAudio2, "Audio/laugh_male02");
            PrefabPaths.Add(PrefabType.MaleStudentBotRightImage, "Textures/UITextures/OgrenciErkekImage");
            PrefabPaths.Add(PrefabType.MethodButton, "Prefabs/UIPrefabs/ScenarioSetup/FlowTab/MethodButton");
            PrefabPaths.Add(PrefabType.MethodDetailButton, "Prefabs/UIPrefabs/ScenarioSetup/FlowTab/MethodDetailButton");
            PrefabPaths.Add(PrefabType.MissionPanelCrossIcon, "Textures/UITextures/Ogretmen_Gorevler_Paneli_Carpili_Ikon");
            PrefabPaths.Add(PrefabType.MissionPanelEmptyIcon, "Textures/UITextures/Ogretmen_Gorevler_Paneli_Bos_Ikon");
            PrefabPaths.Add(PrefabType.MissionPanelTickIcon, "Textures/UITextures/Ogretmen_Gorevler_Paneli_Tikli_Ikon");
            PrefabPaths.Add(PrefabType.MissionPopup, "Prefabs/UIPrefabs/MidViewPrefabs/MissionPopup");
            PrefabPaths.Add(PrefabType.MissionTextFont, "Fonts/Titillium-Bold");
            PrefabPaths.Add(PrefabType.MultipleCameras, "Prefabs/MultipleCameras");

            PrefabPaths.Add(PrefabType.PlayWithToolsBillboardIcon, "Textures/MisbehaviourIcons/PlayWithTools");
            PrefabPaths.Add(PrefabType.PokeBillboardIcon, "Textures/MisbehaviourIcons/Poke");
            PrefabPaths.Add(PrefabType.PunchBillboardIcon, "Textures/MisbehaviourIcons/Punch");
            PrefabPaths.Add(PrefabType.ScenarioSelectionTab, "Prefabs/UIPrefabs/ScenarioSetup/ScenarioTab/ScenarioSelectionTab");
            // Folder and file name are joined here, so a scenario name "S" resolves to
            // "Scenarios/S/gameState".
            PrefabPaths.Add(PrefabType.ScenarioText, "Scenarios/{0}/gameState");
            PrefabPaths.Add(PrefabType.ScenarioViewText, "Prefabs/UIPrefabs/ScenarioSetup/ScenarioTab/ScenarioViewText");
            PrefabPaths.Add(PrefabType.ScenarioViewTitle, "Prefabs/UIPrefabs/ScenarioSetup/ScenarioTab/ScenarioViewTitle");
            PrefabPaths.Add(PrefabType.SchoolCorridor, "Audio/ClassroomSounds");
            PrefabPaths.Add(PrefabType.Score, "Prefabs/UIPrefabs/MidViewPrefabs/Score");
            PrefabPaths.Add(PrefabType.ScoreTpackEntry, "Prefabs/UIPrefabs/TpackResultEntry");
            PrefabPaths.Add(PrefabType.ScoreUiMissionEntry, "Prefabs/UIPrefabs/MissionEntry");
            PrefabPaths.Add(PrefabType.SetupScenarioButton, "Prefabs/UIPrefabs/ScenarioSetup/ScenarioTab/ScenarioButton");
            PrefabPaths.Add(PrefabType.SetupMobileScenarioButton, "Prefabs/UIPrefabs/ScenarioSetup/ScenarioTab/Mobile/ScenarioButtonMobile");
            PrefabPaths.Add(PrefabType.SetupScenarioButtonOpened, "Textures/UITextures/SetupView/opened");
            PrefabPaths.Add(PrefabType.SetupScenarioButtonPlayed, "Textures/UITextures/SetupView/played");
            PrefabPaths.Add(PrefabType.SetupScenarioRoot, "Prefabs/UIPrefabs/ScenarioSetup/ScenarioTab/ScenarioButtonRoot");
            PrefabPaths.Add(PrefabType.SetupScenarioView, "Prefabs/UIPrefabs/ScenarioSetup/ScenarioTab/ScenarioView");
            PrefabPaths.Add(PrefabType.SetupStudentView, "Prefabs/UIPrefabs/ScenarioSetup/StudentTab/SetupStudentView");
            PrefabPaths.Add(PrefabType.SleepBillboardIcon, "Textures/MisbehaviourIcons/Sleep");
            PrefabPaths.Add(PrefabType.SmartBoard, "Prefabs/UIPrefabs/SmartBoardPrefab");
            PrefabPaths.Add(PrefabType.SpecAvatar, "Prefabs/Spectator");
            PrefabPaths.Add(PrefabType.SpecCrosshair, "Prefabs/Crosshair");
            PrefabPaths.Add(PrefabType.SpecEvalBulletEntry, "Prefabs/UIPrefabs/SpecEvalBulletEntry");
            PrefabPaths.Add(PrefabType.SpecStars, "Prefabs/UIPrefabs/MidViewPrefabs/SpecStars");
            PrefabPaths.Add(PrefabType.SpecUi, "Prefabs/UIPrefabs/SpecUiPrefab");
            PrefabPaths.Add(PrefabType.Speech, "Prefabs/UIPrefabs/MidViewPrefabs/Speech");
            PrefabPaths.Add(PrefabType.StudentBioEntry, "Prefabs/UIPrefabs/StudentBioEntry");
            PrefabPaths.Add(PrefabType.StudentChair, "Prefabs/StudentChair/StudentChair");
            PrefabPaths.Add(PrefabType.StudentDesk, "Prefabs/StudentDesk/StudentDesk");
            // Filled through the one-argument overload; arg0 "x" gives
            // "WebPlayerResources/StudentIcons/x".
            PrefabPaths.Add(PrefabType.StudentIcon, "WebPlayerResources/StudentIcons/{0}");
            PrefabPaths.Add(PrefabType.StudentNameButton, "Prefabs/UIPrefabs/ScenarioSetup/StudentTab/StudentNameButton");
            PrefabPaths.Add(PrefabType.StudentPanelActionButton, "Prefabs/UIPrefabs/StudentPanelActionButton");
            PrefabPaths.Add(PrefabType.StudentSeat, "Prefabs/UIPrefabs/ScenarioSetup/StudentTab/StudentSeat");
            PrefabPaths.Add(PrefabType.StudentSprite, "Textures/UITextures/Ogrenci_Belirtec");
            PrefabPaths.Add(PrefabType.StudentTab, "Prefabs/UIPrefabs/ScenarioSetup/StudentTab/StudentTab");
            PrefabPaths.Add(PrefabType.TabButton, "Prefabs/UIPrefabs/ScenarioSetup/TabButton");
            PrefabPaths.Add(PrefabType.TableKnockSound, "Audio/knock01");
            PrefabPaths.Add(PrefabType.Tablet, "Prefabs/UIPrefabs/Tablet");
            PrefabPaths.Add(PrefabType.TabletDocumentIcon, "Textures/UIVisuals_old/Tablet/document");
            PrefabPaths.Add(PrefabType.TabletFolderIcon, "Textures/UIVisuals_old/Tablet/FolderIcon");
            PrefabPaths.Add(PrefabType.TabletImage, "Textures/UIVisuals_old/Tablet/image");
            PrefabPaths.Add(PrefabType.TabletPreview, "Prefabs/UIPrefabs/TabletPreview");
            PrefabPaths.Add(PrefabType.TabletTabletIcon, "Textures/UIVisuals_old/Tablet/TabletIcon");
            PrefabPaths.Add(PrefabType.TalkingBillboardIcon, "Textures/MisbehaviourIcons/Talking");
            // Same two-placeholder template as DesktopItem, so it also needs the two-argument
            // Load.
            PrefabPaths.Add(PrefabType.TeacherItem, "Prefabs/{0}/{1}");
            PrefabPaths.Add(PrefabType.TeacherLogActiveTab, "Textures/UITextures/Ogretmen_Performans_Gunlugu_Aktif_Tab");
            PrefabPaths.Add(PrefabType.TeacherLogBullet, "Textures/UITextures/Ogretmen_Performans_Gunlugu_Madde_Imi");
            PrefabPaths.Add(PrefabType.TeacherLogDeactiveTab, "Textures/UITextures/Ogretmen_Performans_Gunlugu_Deaktif_Tab");
            PrefabPaths.Add(PrefabType.TeacherLogFont, "Fonts/Titillium-SemiboldUpright");
            PrefabPaths.Add(PrefabType.TeacherLogThickCell, "Textures/UITextures/Ogretmen_Performans_Gunlugu_Kalin_Hucre");
            PrefabPaths.Add(PrefabType.TeacherLogThinCell, "Textures/UITextures/Ogretmen_Performans_Gunlugu_Ince_Hucre");
            PrefabPaths.Add(PrefabType.TextingBillboardIcon, "Textures/MisbehaviourIcons/Texting");
            // Takes a scenario name and an image name; for example, ("A", "b") gives
            // "Scenarios/A/img/b".
            PrefabPaths.Add(PrefabType.Texture, "Scenarios/{0}/img/{1}");
            PrefabPaths.Add(PrefabType.TimelineIcon, "Prefabs/UIPrefabs/TimelineIcon");
            PrefabPaths.Add(PrefabType.MobileTimelineIcon, "Prefabs/UIPrefabs/MobileTimelineIcon");
            PrefabPaths.Add(PrefabType.Trackball, "Prefabs/UIPrefabs/Trackball");
            PrefabPaths.Add(PrefabType.Ui, "Prefabs/UIPrefabs/UIPrefab");
            PrefabPaths.Add(PrefabType.UiArrow, "Prefabs/UIPrefabs/Arrow");
            PrefabPaths.Add(PrefabType.UiBotView, "Prefabs/UIPrefabs/BotView");
            PrefabPaths.Add(PrefabType.UiDimView, "Prefabs/UIPrefabs/DimView");
            PrefabPaths.Add(PrefabType.UiMidView, "Prefabs/UIPrefabs/MidView");
            // Names a folder rather than a single asset, so it fits LoadAll, which returns every
            // matching asset under it.
            PrefabPaths.Add(PrefabType.UiMidViewAll, "Prefabs/UIPrefabs/MidViewPrefabs");
            PrefabPaths.Add(PrefabType.UiTopView, "Prefabs/UIPrefabs/TopView");
            PrefabPaths.Add(PrefabType.UiMobileTopView, "Prefabs/UIPrefabs/TopViewMobile");
            PrefabPaths.Add(PrefabType.UiWaitForSpecView, "Prefabs/UIPrefabs/WaitForSpecView");
            PrefabPaths.Add(PrefabType.UsbCableImage, "Textures/SmartBoardTextures/usb_cable");

            // Both the folder and the fixed "models" suffix live in the template; arg0 "S" gives
            // "WebPlayerResources/S/models".
            PrefabPaths.Add(PrefabType.WebBuildModels, "WebPlayerResources/{0}/models");
            PrefabPaths.Add(PrefabType.WhisperBillboardIcon, "Textures/MisbehaviourIcons/Whisper");

            PrefabPaths.Add(PrefabType.YellBillboardIcon, "Textures/MisbehaviourIcons/Yell");

            PrefabPaths.Add(PrefabType.MobileTeachingMethodButton, "UI/MobileTeachingMethodButton");
            PrefabPaths.Add(PrefabType.MobileEventButton, "UI/MobileEventButton");
            PrefabPaths.Add(PrefabType.MobileLectureFlowElement, "UI/MobileLessonFlowElement");

            PrefabPaths.Add(PrefabType.MenuMusic0, "Audio/bensound-buddy");
            PrefabPaths.Add(PrefabType.MenuMusic1, "Audio/bensound-cute");
            PrefabPaths.Add(PrefabType.MenuMusic2, "Audio/bensound-ukulele");

            PrefabPaths.Add(PrefabType.StudentViewMobile, "Prefabs/UIPrefabs/StudentMobile");
            PrefabPaths.Add(PrefabType.StudentPanelActionButtonMobile, "Prefabs/UIPrefabs/StudentPanelActionButtonMobile");
        }

        /// <summary>
        /// Returns the template unformatted, placeholders included, so callers that need a concrete
        /// path must run string.Format themselves. A type that Awake never added throws
        /// KeyNotFoundException.
        /// </summary>
        public static string GetPath(PrefabType type)
        {
            return instance.PrefabPaths[type];
        }

        /// <summary>
        /// Returns an object from the inspector array, not from Resources. A ResourceType that was
        /// never assigned throws KeyNotFoundException. Because of the as cast, a stored object of a
        /// different type comes back as null without any log.
        /// </summary>
        public static T Load<T>(ResourceType type) where T : UnityEngine.Object
        {
            return instance.LoadedResources[type] as T;
        }

        /// <summary>
        /// Uses the template as-is, so a path with placeholders is searched for literally.
        /// Resources.Load gives null when nothing of type T exists at the path; the error is logged
        /// with the type and path, but null is still returned, so callers must check.
        /// </summary>
        public static T Load<T>(PrefabType type) where T : UnityEngine.Object
        {
            var path = instance.PrefabPaths[type];
            var prefab = Resources.Load<T>(path);
            if (prefab == null)
            {
                Debug.LogError("Prefab of type : [" + type + "] not found under path : [" + path + "]");
            }
            return prefab;
        }

        /// <summary>
        /// string.Format fills only {0}. A template without placeholders ignores arg0, and a null
        /// arg0 formats as an empty string, so BoardApp with null becomes
        /// "Prefabs/UIPrefabs/AppPrefabs/".
        /// </summary>
        public static T Load<T>(PrefabType type, string arg0) where T : UnityEngine.Object
        {
            var path = string.Format(instance.PrefabPaths[type], arg0);
            var prefab = Resources.Load<T>(path);
            if (prefab == null)
            {
                Debug.LogError("Prefab of type : [" + type + "] not found under path : [" + path + "]");
            }
            return prefab;
        }

        /// <summary>
        /// Fills {0} and {1} in order. A template with only {0}, such as StudentIcon, silently
        /// ignores arg1.
        /// </summary>
        public static T Load<T>(PrefabType type, string arg0, string arg1) where T : UnityEngine.Object
        {
            var path = string.Format(instance.PrefabPaths[type], arg0, arg1);
            var prefab = Resources.Load<T>(path);
            if (prefab == null)
            {
                Debug.LogError("Prefab of type : [" + type + "] not found under path : [" + path + "]");
            }
            return prefab;
        }

        /// <summary>
        /// Does not format the template and does not log, so a wrong folder shows up only as an
        /// empty array.
        /// </summary>
        public static T[] LoadAll<T>(PrefabType type) where T : UnityEngine.Object
        {
            var path = instance.PrefabPaths[type];
            return Resources.LoadAll<T>(path);
        }

        /// <summary>
        /// Bypasses both dictionaries and the instance field, so it works even before any Awake has
        /// run; it copies the loaded array into a new list.
        /// </summary>
        public static List<T> LoadAll<T>(string path) where T : UnityEngine.Object
        {
            return Resources.LoadAll<T>(path).ToList();
        }
    }
}
