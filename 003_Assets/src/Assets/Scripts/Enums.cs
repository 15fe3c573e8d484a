/*
 * Shared enums: PrefabType and ResourceType list prefab and resource kinds, and MissionState and
 * SitStandState give states. Values are integers assigned in declaration order unless set
 * explicitly, so any code that stores or casts them depends on member order.
 */
namespace Assets.Scripts
{
    /// <summary>
    /// None is 0 and the default, so an unset PrefabType field reads as None. Later members count
    /// up from there, with ActivityDetailButton as 1.
    /// </summary>
    public enum PrefabType
    {
        None,

        ActivityDetailButton,
        ActivityIconButton,
        ArrowGreen,
        ArrowRed,
        BlackBoard,
        BoardApp,
        BoardAppWrapper,
        BoardFolderIcon,
        BoardIcon,
        Button,
        ButtonSound1,
        ButtonSound2,
        ClassAmbiance,
        ClassStartBell,
        ClassroomStateVisual,
        CursorCircle,
        CursorCircleHighlight,
        CursorDisabled,
        CursorHighlighted,
        CursorLoading,
        CursorNormal,
        CursorStretch,
        DamageEquipmentBillboardIcon,
        DefaultTexture,
        DeskProps,
        DesktopItem,
        DestMarker,
        DrawOnBookBillboardIcon,
        EthernetCableImage,
        FatihImage,
        FemaleLaughAudio1,
        FemaleLaughAudio2,
        FemaleStudentBotRightImage,
        FlowEntry,
        Footstep,
        HdmiCableImage,
        KinectAvatar,
        KinectController,
        LaughBillboardIcon,
        LayoutButton,
        LayoutSeat,
        LayoutSelectionTab,
        LectureCheckTablets,
        LectureEndStar,
        LectureIconIntroDailyLife,
        LectureIconIntroHistory,
        LectureIconIntroNoWarmup,
        LectureIconIntroQuestion,
        LectureIconMidBook,
        LectureIconMidEbook,
        LectureIconMidGwAbstract,
        LectureIconMidGwConcrete,
        LectureIconOutroHomework,
        LectureIconOutroQuiz,
        LectureIconSendDoc,
        LectureIconSendImage,
        LectureIconShowImageOnBoard,
        LessonFlowTab,
        LoadingScreen,
        LobbyPlayerEntry,
        MakeNoiseBillboardIcon,

        /// <summary>
        /// The blank line above is only layout; MaleLaughAudio1 is still one more than
        /// MakeNoiseBillboardIcon.
        /// </summary>
        MaleLaughAudio1,
        MaleLaughAudio2,
        MaleStudentBotRightImage,
        MethodButton,
        MethodDetailButton,
        MissionPanelCrossIcon,
        MissionPanelEmptyIcon,
        MissionPanelTickIcon,
        MissionPopup,

        MissionTextFont,

        MultipleCameras,
        PlayWithToolsBillboardIcon,
        PokeBillboardIcon,
        PunchBillboardIcon,
        ScenarioSelectionTab,
        ScenarioText,
        ScenarioViewText,
        ScenarioViewTitle,
        SchoolCorridor,
        Score,
        ScoreTpackEntry,
        ScoreUiMissionEntry,
        SetupScenarioButton,
        SetupMobileScenarioButton,
        SetupScenarioButtonOpened,
        SetupScenarioButtonPlayed,
        SetupScenarioRoot,
        SetupScenarioView,
        SetupStudentView,
        SleepBillboardIcon,
        SmartBoard,
        SpecAvatar,
        SpecCrosshair,
        SpecEvalBulletEntry,
        SpecStars,
        SpecUi,
        Speech,
        StudentBioEntry,
        StudentChair,
        StudentDesk,
        StudentIcon,
        StudentNameButton,
        StudentPanelActionButton,
        StudentSeat,
        StudentSprite,
        StudentTab,
        TabButton,
        TableKnockSound,
        Tablet,
        TabletDocumentIcon,
        TabletFolderIcon,
        TabletImage,
        TabletImageIcon,
        TabletPreview,
        TabletTabletIcon,
        TalkingBillboardIcon,
        TeacherItem,
        TeacherLogActiveTab,
        TeacherLogBullet,
        TeacherLogDeactiveTab,
        TeacherLogFont,
        TeacherLogThickCell,
        TeacherLogThinCell,
        TextingBillboardIcon,
        Texture,
        TimelineIcon,
        Trackball,
        Ui,
        UiArrow,
        UiBotView,
        UiDimView,
        UiMidView,
        UiMidViewAll,
        UiTopView,
        UiWaitForSpecView,
        UsbCableImage,
        WebBuildAppConfig,
        WebBuildModels,
        WhisperBillboardIcon,
        YellBillboardIcon,
        /// <summary>
        /// The mobile and menu entries sit after YellBillboardIcon, out of alphabetical order.
        /// Adding new members at the end leaves every earlier value unchanged, while inserting them
        /// higher up would shift every value below.
        /// </summary>
        MobileTeachingMethodButton,
        MobileEventButton,
        MobileLectureFlowElement,
        MobileTimelineIcon,
        MenuMusic0,
        MenuMusic1,
        MenuMusic2,
        StudentViewMobile,
        StudentPanelActionButtonMobile,
        UiMobileTopView,
    }

    /// <summary>
    /// None is 0, StudentMisbehaviourIcon 1 and Tooltip 2.
    /// </summary>
    public enum ResourceType
    {
        None,

        StudentMisbehaviourIcon,

        Tooltip,

        /// <summary>
        /// The explicit 7 leaves 3 to 6 unused. Each icon group then runs Green, Red, Yellow in
        /// three consecutive values: Concentration 7 to 9, Enjoyment 10 to 12, EyeContact 13 to 15
        /// and Knowledge 16 to 18.
        /// </summary>
        ConcentrationIconGreen = 7,
        ConcentrationIconRed,
        ConcentrationIconYellow,

        EnjoymentIconGreen,
        EnjoymentIconRed,
        EnjoymentIconYellow,

        EyeContactIconGreen,
        EyeContactIconRed,
        EyeContactIconYellow,

        KnowledgeIconGreen,
        KnowledgeIconRed,
        KnowledgeIconYellow,

        /// <summary>
        /// Counting on from 18, PauseButton is 19, PlayButton 20, StarEmpty 21, StarFilled 22 and
        /// ArrowEmpty 23.
        /// </summary>
        PauseButton,
        PlayButton,
        StarEmpty,
        StarFilled,
        ArrowEmpty,

        /// <summary>
        /// The mobile buttons take 24 and 25, then TabletFileBrowser is 26, TabletStudentTablets
        /// 27, SmartBoardFileBrowser 28 and SmartBoardPaint 29.
        /// </summary>
        MobilePauseButton,
        MobilePlayButton,
        TabletFileBrowser,

        TabletStudentTablets,

        SmartBoardFileBrowser,

        SmartBoardPaint,
    }

    /// <summary>
    /// Inactive is 0 and the default. Succesful keeps this spelling, and references must use it as
    /// written.
    /// </summary>
    public enum MissionState
    {
        Inactive,
        Active,
        Succesful,
        Failed
    }

    /// <summary>
    /// Sitting is 0, so an unset value reads as sitting.
    /// </summary>
    public enum SitStandState
    {
        Sitting,
        Standing,
    }
}
