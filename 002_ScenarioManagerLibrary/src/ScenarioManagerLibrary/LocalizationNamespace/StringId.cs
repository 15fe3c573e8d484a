/*
 * Declares StringId, one enum of several hundred symbolic keys named after UI labels, tooltips,
 * tutorial steps, classroom actions, evaluation items and report text. It holds no strings itself.
 * No member is given an explicit value, so the compiler numbers them 0, 1, 2 and so on in
 * declaration order, and each key's integer depends only on its position. Line breaks and
 * indentation split the members into visual groups but have no effect on values. Reordering
 * members, or inserting one anywhere but at the end, renumbers every member after that point.
 */
using System;

namespace ScenarioManagerLibrary.LocalizationNamespace
{
    /// <summary>
    /// With no explicit underlying type this is an int enum, and Hello, the first member, is also
    /// default(StringId). Any uninitialized field, new array slot or TryGetValue miss therefore
    /// yields Hello rather than an error. Casting an int outside the declared range still succeeds
    /// and gives an unnamed value: ToString returns its digits and Enum.IsDefined returns false.
    /// </summary>
    public enum StringId
    {
        /// <summary>
        /// Worked numbering: Hello is 0, Text 1, StudentAction 2, and so on up to Authoritarian at
        /// 10. The next line continues with ClassroomState at 11 and ends with LessonDuration at
        /// 17. Moving any one of these members shifts the value of every member below it by one.
        /// </summary>
        Hello, Text, StudentAction, Selected, RepelsTo, FullList, Interrupts, Welcome, Education, GoodMorning, Authoritarian,
            ClassroomState, ControlOverClass, Time, Subject, Content, Initial, LessonDuration,
            /// <summary>
            /// Noise through Activity take 18 to 26. The values are consecutive and the enum has no
            /// [Flags] attribute, so combining keys with | does not encode a set. For example,
            /// Noise | Text is 18 | 1, which is 19, the value of Energy.
            /// </summary>
            Noise, Energy, Attention, DisruptiveTalking, Involvement, Temper, RespectTeacher, UnderstandLesson, Activity,
            CourseIntro, GiveHistory, DailyLifeConnection, InquiringQuestion, NoIntro, DuringCourse, UseBook, UseEbook,
            GWAbstractMaterial, GWConcreteMaterial, EndOfLesson, GiveHomework, MakeQuiz, MyBag, Yes, No, Cancel, Save,
            QuitConfirmation, QuitConfirmationNoWarning, Help, Hint, Map, Missions, Settings, TeacherFillerName,
            MissionTextPlaceHolder, Lesson, AuthoritarianTooltip, ControlOverClassTooltip, NoiseTooltip, EnergyTooltip,
            AttentionTooltip, DisruptiveTooltip, InvolvementTooltip, TemperTooltip, RespectTooltip, UnderstandTooltip,
            ActivityTooltip, BagTooltip, TabletTooltip, StudentListTooltip, SeatPlan, StudentBios, ApiIp, GameId,
            PlayerId, ScenarioId, ClassroomParameters, HintTooltip, PlayTooltip, PauseTooltip, MapTooltip, SettingsTooltip,
            HelpTooltip, QuitTooltip, FastForward, Slower, PlayPause, AverageConcentration, AverageEnjoyment,
            KnowledgeAverage, Quit, TabletHeading, ChargerHeading, USBHeading, ActivityPaperHeading, SmartPenHeading,
            LecturePlanHeading, Classroom, CharacterName, AcademicPerformance, SocialAbility, Loquaciousness,
            Respectfulness, StudentParameters, TeacherParameters, CampusName, SchoolName, TeachersRoomName, PauseGame,
            ResumeGame, GameSpeedChange, ClassroomName, CampusModel, TeachersRoomModel, SchoolModel, ClassroomModel,
            StudentName, StudentSurName, StudentBio, StudentCharacterName, Characters, Rewards, Environment, Campus,
            School, TeachersRoom, Personalities, PersonalityTraits, Parameters, Student, Teacher, PersonalityAverage,
            PersonalityCustom, PersonalityDistracted, PersonalityExtrovert, PersonalityIntrovert, PersonalityLearner,
            /// <summary>
            /// Min, Mid and Max variants exist only for the O and N letters. Enum.Parse on a built
            /// name such as "OCEANMinC" would therefore throw, because no such member exists, even
            /// though "OCEAN_C" parses.
            /// </summary>
            PersonalityNaughty, PersonalityNice, PersonalityNonconformist, OCEAN_O, OCEAN_C, OCEAN_E, OCEAN_A, OCEAN_N,
            OCEANMinO, OCEANMidO, OCEANMaxO, OCEANMinN, OCEANMidN, OCEANMaxN, CreateNewCharacter, DeleteCharacter,
            StudentCharacter, InitialParamters, Actions, Condition, Conditions, Scenario, ScenarioName,
            ScenarioReadableName, ScenarioMaxGameTime, ScenarioHour, ScenarioDescription, ScenarioVersion, Dealing,
            Intelligent, Indifferent, Energetic, Moderate, Loquacious, NewCharacter, Methods, Technology, DealingMethod,
            Misbehavior, MisbehaviorDealtWith, MisbehaviorDealtCorrectly, MisbehaviorDealtWrong,
            MisbehaviorDealtIgnored, MisbehaviorExpectedDealingMethods, YourAction,
            EmptyTeacherLogMethodsTabText, EmptyTeacherLogTechnologyTabText, EmptyTeacherLogDealingMethodsTabText,
            TeacherAddItem, TeacherCallParticipate, TeacherGivePaper, TeacherCheckStudentTablets,
            TeacherPenalizeWithDetention, TeacherHumor, TeacherIncorporateStudentName, TeacherIncorporateName,
            TeacherIntoClass, TeacherIntro, TeacherIntroDailyLife, TeacherIntroHistory, TeacherIntroNoWarmup,
            TeacherIntroQuestion, Intro, IntroDailyLife, IntroHistory, IntroNoWarmup, IntroQuestion, TeacherLookAtStudent,
            TeacherMid, TeacherMidAbstract, TeacherMidBook, TeacherMidEbook, TeacherMidConcrete, TeacherOutro, TeacherOutroHomework,
            TeacherOutroQuiz, TeacherRecognize, TeacherRemindRules, TeacherRemoveItem, TeacherSalute, TeacherSayName,
            TeacherSpeak, TeacherUseHandSignal, TeacherShowImageOnBoard, TeacherShowImageOnBoardTooltip,
            TeacherSendImageTooltip, TeacherSendDocumentTooltip, TeacherShowImageOnBoardText, TeacherSendImageText,
            TeacherSendDocumentText,TeacherChangeSmartBoardResolution, TeacherSendImage, TeacherWalkToStudent, TeacherSendDocument,
            ViewStudentProfilesBeforeClass, TeachTheTopic, ImposeLossOfPrivileges, ImposeTimeOut,
            ImposeWrittenReflectionOfProblem, ImposeContactingParents, GiveResponsibilityToStudent, KnockOnTheTable,
            YellAtStudent, ShakeStudent, Ridicule, SendOutOfClass, DirectStudentToTask, PhysicallyGuideStudent,
            MoveCloserToStudent, LectureCompleted, TeacherLook, TeacherDirectStudentToTheTask, TeacherTakeAwayPrivileges,
            TeacherContactWithTheParents, TeacherAssignToWriteReflection, TeacherAssignToProtectEquipment,
            TeacherMakeTroubleshooter, TeacherTimeOut, TeacherEnsureChargerToStudent, TeacherKnockOnTable, TeacherYell, 
            TeacherShake, TeacherTouch, TeacherRidicule, TeacherSendOutOfClass, TeacherCallToBoard, PlugCable, TeacherLecture, 
            TeacherStareAt, TeacherTutorial, TeacherEnable, TeacherFocus, TakeNote, ArriveLate, OutOfBattery, Listen, 
            Sit, DoActivity, AskQuestion, OpenBook, OpenTablet, Talk, Sleep, Read, Punch, AnswerQuestion, Laugh, 
            MoveInSeat, TeacherAction, CallOut, Daydream, PlayWithTools, DrawOnBook, PassNotes, WalkAroundTheClassroom, 
            ComeWithoutSupplies, GoOut, ContinuouslySpeakWithNeighbor, CallOutFrequently, DisobeyTeacher, Hurt, Poke, Fight, 
            DamageMaterial, AnswerCellphone, Yell, Bully, PhysicalTreaten, Argue, Taunt, Insult, CommentFrequently, MoveOnSeatFrequently,
            BeOutOfDesk, DaydreamFrequently, InjureSelf, InjureOtherPerson, PlayGame, IdleSurfOnInternet, PersonalWork,
            SendInstantMessage, WriteTextMessage, HackTeachersLaptop, Film, TakePhotograph, Tape, Idle, HaveQuestion,
            LowBattery, ComeWithoutTablet, DamageEquipment, MakeNoise, AskForPermission, Stand, Move, Look, Whisper, 
            FocusedLesson, WaitForPaper, WaitForTeacher, WaitForPresentation, DoPresentation, NPCSpeak, ReturnToDesk, 
            OpenBoard, CloseBoard, ClickOnBoard, MoveBoardCursor, RunBoardApplication, StudentLog, Successful, Failed, 
            Ignored, DealPercent, CorrectDealPercent, WrongDealPercent, CorrectlyDealedActions, WronglyDealedActions, 
            DoingActions, NotDoingActions, TeacherWaitForDrawing, TeacherLog,
        /// <summary>
        /// NewMission begins a new visual group only; numbering simply continues from TeacherLog.
        /// </summary>
        NewMission, MissionCompleted, MissionFailed,
        Tutorials, TutorialsTabPrompt, TutorialStartButton, TutorialContent, TutorialTitle_UI, TutorialSummary_UI,
            /// <summary>
            /// TutorialText0_UI through TutorialText11_UI are twelve consecutive values, so
            /// TutorialText0_UI + n gives step n for n from 0 to 11. Adding 12 does not fail; it
            /// lands on TutorialText0, the first member of the next run.
            /// </summary>
            TutorialText0_UI, TutorialText1_UI, TutorialText2_UI, TutorialText3_UI, TutorialText4_UI, TutorialText5_UI, TutorialText6_UI, TutorialText7_UI, 
            /// <summary>
            /// TutorialText0 to TutorialText112 form an unbroken run of 113 values, so
            /// (StringId)((int)StringId.TutorialText0 + 7) is TutorialText7. Offsets past 112 reach
            /// TutorialAchievement1, and inserting any member inside the run breaks this index
            /// relation.
            /// </summary>
            TutorialText8_UI, TutorialText9_UI, TutorialText10_UI, TutorialText11_UI, TutorialText0, TutorialText1, TutorialText2, TutorialText3, 
            TutorialText4, TutorialText5, TutorialText6, TutorialText7, TutorialText8, TutorialText9, TutorialText10, TutorialText11, TutorialText12, 
            TutorialText13, TutorialText14, TutorialText15, TutorialText16, TutorialText17, TutorialText18, TutorialText19, TutorialText20, TutorialText21, 
            TutorialText22, TutorialText23, TutorialText24, TutorialText25, TutorialText26, TutorialText27, TutorialText28, TutorialText29, TutorialText30, 
            TutorialText31, TutorialText32, TutorialText33, TutorialText34, TutorialText35, TutorialText36, TutorialText37, TutorialText38, TutorialText39,
            TutorialText40, TutorialText41, TutorialText42, TutorialText43, TutorialText44, TutorialText45, TutorialText46, TutorialText47, TutorialText48, 
            TutorialText49, TutorialText50, TutorialText51, TutorialText52, TutorialText53, TutorialText54, TutorialText55, TutorialText56, TutorialText57, 
            TutorialText58, TutorialText59, TutorialText60, TutorialText61, TutorialText62, TutorialText63, TutorialText64, TutorialText65, TutorialText66,
            TutorialText67, TutorialText68, TutorialText69, TutorialText70, TutorialText71, TutorialText72, TutorialText73, TutorialText74, TutorialText75, 
            TutorialText76, TutorialText77, TutorialText78, TutorialText79, TutorialText80, TutorialText81, TutorialText82, TutorialText83, TutorialText84, 
            TutorialText85, TutorialText86, TutorialText87, TutorialText88, TutorialText89, TutorialText90, TutorialText91, TutorialText92, TutorialText93, 
            TutorialText94, TutorialText95, TutorialText96, TutorialText97, TutorialText98, TutorialText99, TutorialText100, 
            TutorialText101, TutorialText102, TutorialText103, TutorialText104, TutorialText105, TutorialText106, TutorialText107, TutorialText108, 
            TutorialText109, TutorialText110, TutorialText111, TutorialText112, TutorialAchievement1, TutorialAchievement2, TutorialAchievement3,
            /// <summary>
            /// The four achievements are consecutive as well: TutorialAchievement1 + 3 is
            /// TutorialAchievement4, and + 4 is TutorialCompleted.
            /// </summary>
            TutorialAchievement4, TutorialCompleted,
        /// <summary>
        /// These codes use two-digit, zero-padded suffixes, so a name built from a number must be
        /// padded: "TK07" parses but "TK7" does not. TK01 + 16 is PK01, and PK01 + 17 is CK01,
        /// because each run is consecutive and follows the previous one directly.
        /// </summary>
        TK01, TK02, TK03, TK04, TK05, TK06, TK07, TK08, TK09, TK10, TK11, TK12, TK13, TK14, TK15, TK16,
            PK01, PK02, PK03, PK04, PK05, PK06, PK07, PK08, PK09, PK10, PK11, PK12, PK13, PK14, PK15, PK16, PK17,
            CK01, CK02, PCK01, TPK01, TPK02, TPK03, TPK04, TPACK01,
        GameCompleteGoHome, EndNoMissionToShow, EndNoTpackToShow,
        TeacherLectureJoke, TeacherLecturePastEvents, TeacherLectureDailyLife,
        TeacherLectureContent, TeacherSendToOffice, TeacherSendToCounsellor, TeacherTalkPrivately,
        TeacherLecturePractice, TeacherAskRepeatRules, TeacherAskQuestion, TeacherVerbalRedirection,
        VerbalRedirection, RepeatClassRules, Texting, DoPracticeActivity,
        /// <summary>
        /// These three are separate keys from the similarly named TopLeftController_ and
        /// TEXT_..._LABEL members further down. Each has its own value, and nothing in the enum
        /// links them.
        /// </summary>
        Concentration, Enjoyment, Knowledge,
        ScenarioSelectionTab, ScenarioSelectionTabHint, ScenarioSelectionTabHelpText, ScenarioSelectionTabHelpTextTutorial,
            LessonFlowTab, LessonFlowTabHint, LessonFlowTabHelpText, LessonFlowOverviewActivities,
            LayoutSelectionTab, LayoutSelectionTabHint, LayoutSelectionTabHelpText,
            StudentTab, StudentTabHint, StudentTabHelpText, Male, Female, TeacherClassMind, BackToMainMenu,
            ScenarioSelectionTabLoadingPrompt,
            ScenarioSelectionTabLoadedPrompt, ScenarioFlowTabPrompt,
            ScenarioLayoutTabPrompt, ScenarioStudentTabPrompt, ScenarioStudentTabDragDropInfo, ClassroomInfo,
            ViewReportsTabPrompt, ViewReportsNoReportFound,
            Next, Previous,
            Talking,
            Sleeping,
            PlayAgain,
            Completed,
            Incompleted, Loading, Start, TutorialTogglePanel, TutorialToggleButton, TutorialWaitForPanel,
            TutorialRotate, TutorialWorldHighlight, TutorialTogglePanelButtons, Tutorial,
            /// <summary>
            /// Level1 to Level3 are consecutive, so Level1 + 2 is Level3 and Level1 + 3 is already
            /// CustomScenarios. There is no Level0, and the plain Level member on a later line is
            /// unrelated to this run.
            /// </summary>
            Level1, Level2, Level3,
            CustomScenarios, TutorialInfo, ChangingLayout, RightClickToRemove, Adjust, StudentTabTooltip,
            Change,Duration,
            TimeShortcut,
            ScenarioTabTooltip, FlowTabTooltip, LayoutTabTooltip,
        Congratulations, CongratulationsText, PlayerStarCount,
        /// <summary>
        /// EvaluationText1 to EvaluationText14 are consecutive but numbered from 1, unlike the
        /// tutorial runs that start at 0. For a zero-based question index i, use EvaluationText1 +
        /// i: i = 13 gives EvaluationText14, and i = 14 already gives SendEval.
        /// </summary>
        Agree, Undecided, Disagree, EvaluationText1, EvaluationText2, EvaluationText3, EvaluationText4, EvaluationText5,
            EvaluationText6, EvaluationText7, EvaluationText8, EvaluationText9, EvaluationText10, EvaluationText11,
            EvaluationText12, EvaluationText13, EvaluationText14, SendEval,
        AddNote, EvalErrorMessage,
        UsernameLabel, UsernamePlaceholder, PasswordLabel, PasswordPlaceholder, RememberMe, Login, KarmaRegister, LoginTitle, KarmaCopyright,
        Lobby, CurrentUsersInLobby, UserInfoName, UserInfoSurname, UserInfoFullname,UserInfoEmail,
        CreatingRoomMessage, Create, Join, Refresh, AvailableGames, ConnectionLost,
        Evaluation, StudentStartedMisbehavingMessage, TeacherDealingMessage,
        /// <summary>
        /// Written as StringId.System the member is unambiguous; a bare System in other code still
        /// refers to the imported namespace.
        /// </summary>
        System, PositiveTpacks, NegativeTpacks, LoadingScreenQuoteLine1, LoadingScreenQuoteLine2,
        TutorialAction,
        Logout, Back, Singleplayer,Multiplayer, UpdatingGamesList, FetchGameError, You, Spectator, Player,
            Report, Details, Date, EditingScenario, Disconnected, StopMisbehaviours, WaitSpecLoadLabel,
            TeacherLeftLobby, CreateGameError, MainMenuHeader, MainMenuTutorialButton,
            MainMenuSinglePlayerButton, MainMenuMultiplayerButton, MainMenuLoadReportButton,FlowEmptyInfoText, FlowEmptyWarningLabel, FlowEmptyWarningBody, Minutes,
        /// <summary>
        /// LoadingScreenQuote1 to LoadingScreenQuote5 are consecutive, so LoadingScreenQuote1 + 4
        /// is the last quote and + 5 is TpackPositiveEmpty. LoadingScreenQuoteLine1 and
        /// LoadingScreenQuoteLine2 sit in an earlier group and are not part of this run.
        /// </summary>
        XMinutesAbbreviated, XMinuteAbbreviated, TimeRangeMinutes, UsedLessonTimeMinutes, LoadingScreenQuote1,
            LoadingScreenQuote2, LoadingScreenQuote3, LoadingScreenQuote4, LoadingScreenQuote5, TpackPositiveEmpty,
            TpackNegativeEmpty, TutorialBeginHeader, TutorialFreeRoamButton, TutorialBeginTutorialButton,
            Walk, ChangeDireciton, AddActivity, RemoveActivity, EyeContact, MisbehaviorHelp, DealingMethodHelp,
            TabletHelp, SmartBoardHelp, TeacherDiaryHelp, StopSimulation, FFSimulation, PlaySimulation, SlowSimulation,
            FortyMinutesWarning, GameNumber, TeacherPausedGame, Feedback, Send, Ok, FeedbackSent, FeedbackNotSent, MoreStatInfoLabel,
            MoreStatInfoButton, SetupViewMainFlowTitle, SetupViewMethodsTitle, EnterRoomName, RoomsGameHasStarted, WaitForSpecScoresLabel, LayoutsTitle, LayoutDescriptionTitle, LayoutDefaultDescription,
            Connecting, RetryingConnection,
            EmptyPositiveTpackText, EmptyNegativeTpackText, Timeline,FeedbackInputPlaceholder,
            Sound, MasterAudio, LessonMethodsAudio,
            Scenarios, NoOnlineGames, FileBrowser, DrawingApp, Images,
            InvalidUserNameOrPassword, UserLocked, DemoOver, TrialOver, TrialDaysLeft,
            StudentNames, ClassLayoutPlan, StudentInfo, StudentGallery, StudentTablets, DocumentGallery,
            ChatTabInGame, ChatTabSocial, Connected, NoMultiplayerContactCyrirex, ViewReportButtonHint, CyrirexContact, DisableChatNotifications,
            ForgotPassword,SendToStudentTablets,ScenarioInfo,GameInfo,DealingSuccessful,RequestMultiplayer, MultiplayerRequestSent,MultiplayerCreateButtonHelp,MultiplayerJoinButtonHelp,
            DealingWrong, Chat, LobbyStartInfo, ConnectionError, FacebookAccountNotFoundError,
            EmailLabel, EmailPlaceholder,Information,Duty,Graph,
            LessonPlanOverview, LessonPlanOverviewTitle, LessonPlanUsedStandards, LessonPlanActivities, LessonPlanGains, LessonPlanUsedMaterials, LessonPlanUsedStandardsInput, LessonPlanUsedMaterialsInput, LessonPlanActivityIntroduction, LessonPlanActivityLearningTeachingProcess, LessonPlanActivityMeasurementAndEvaluation, LessonPlanActivityGetStartedDrill, LessonPlanActivityEngageMotivation, LessonPlanActivityPresentTheContent, LessonPlanActivityProvideLearningGuidance, LessonPlanActivityElicitPerformancePractice, LessonPlanActivityProvideFeedback, LessonPlanActivityAssessPerformance,
            ScorePanelPrint, ScorePanelSave, ScorePanelSaveNamePrompt, ReportNameIsNotValid, ReportAlreadyExists, ScorePanelReportSavedTo,
            ScorePanelReportCouldNotBeSaved, ScorePanelHelloWorldText, ScorePanelUnsuccessfulActionWarning, ScorePanelClassroomAverages,
            ScorePanelActions, ScorePanelClassroomGraph, ScorePanelTPACKAnalysis, ScorePanelStudentStats, ScorePanelPedagogicalEvaluation, ScorePanelSelfEvaluation,
            ScorePanelVideo, ScorePanelNoTPACKMissions, ScorePanelSuccessfulTPACKs, ScorePanelFailedTPACKs, ScorePanelTPACKShowImageOnBoardSuccessful,
            /// <summary>
            /// ScorePanelSelfEvaluationInput1 to Input4 run consecutively across these two lines.
            /// Input1 + 3 is Input4, and + 4 is ScorePanelPedagogicalTeacherIntroDescription.
            /// </summary>
            ScorePanelTPACKSendDocumentToStudentsSuccessful, ScorePanelSelfEvaluationInput1, ScorePanelSelfEvaluationInput2,
            ScorePanelSelfEvaluationInput3, ScorePanelSelfEvaluationInput4, ScorePanelPedagogicalTeacherIntroDescription,
            ScorePanelPedagogicalTeacherIntroNoWarmupDescription, ScorePanelPedagogicalMidEbookDescription,
            ScorePanelPedagogicalMidConcreteDescription, ScorePanelPedagogicalMidAbstractDescription,
            ScorePanelPedagogicalMidBookDescription, ScorePanelPedagogicalOutroQuizDescription, ScorePanelPedagogicalOutroHomeworkDescription,
            ScorePanelPedagogicalShowImageOnBoard, ScorePanelPedagogicalSendDocumentToStudents, ScorePanelPedagogicalTechFailed,
            ScorePanelVideoRecordDisabled, ScorePanelVideoRecordSavedTo, ScorePanelInfoName, ScorePanelInfoDate, ScorePanelInfoScenario, ScorePanelInfoScore,
            ScorePanelGraphYAxis, ScorePanelGraphXAxis,ScorePanelNoActionsWarning,
        ScorePanelDealingTitle, ScorePanelSuccessfulDeals, ScorePanelFailedDeals, ScorePanelIneffectiveDeals, ScorePanelTeachingMethods,
        Level, WrongImage, ClassLayoutAndStudents, Edit, ClassroomLayoutClassic, ClassroomLayoutGroupWork, ClassroomLayoutUStyle, ClassroomLayoutOStyle,
        Credits, CreditsHeader,
        /// <summary>
        /// The eighteen Mobile_UI steps run from 0 to 17, unlike the twelve _UI steps or the 113
        /// plain steps. TutorialText0_Mobile_UI + 18 is LessonPlanOverFlow, so bounds must be
        /// checked per run.
        /// </summary>
        TutorialText0_Mobile_UI, TutorialText1_Mobile_UI, TutorialText2_Mobile_UI, TutorialText3_Mobile_UI, TutorialText4_Mobile_UI, TutorialText5_Mobile_UI, TutorialText6_Mobile_UI, TutorialText7_Mobile_UI, TutorialText8_Mobile_UI, TutorialText9_Mobile_UI,
            TutorialText10_Mobile_UI, TutorialText11_Mobile_UI, TutorialText12_Mobile_UI, TutorialText13_Mobile_UI, TutorialText14_Mobile_UI, TutorialText15_Mobile_UI, TutorialText16_Mobile_UI, TutorialText17_Mobile_UI,
        LessonPlanOverFlow, CorporationInformation, ReportSendMessage, LevelPass, LevelFail, Levels, TutorialGame, TutorialUi, DealingIgnored,

        About, SmartBoard, OptionsMenu, ScorePanelDetail, Show,

        /// <summary>
        /// Members added for the texts the game scripts use.
        /// </summary>
        AcceptQuitRequestPromptText, Anakefalaiosi, Apotixia, ApousiaDomis, App_Blackboard, App_FileBrowser,
        /// <summary>
        /// This block closes the enum, so new keys appended after xroniki_stigmi leave every
        /// existing value unchanged. Inserting a member into this block, or anywhere above it,
        /// shifts all later values. That shift matters wherever a StringId is stored or sent as an
        /// integer rather than by name.
        /// </summary>
        AttentionStat, AuthoritarianStyleStat, BackButton, Bag_ActivityPaper, Bag_Charger, Bag_LecturePlan,
        Bag_SmartPen, Bag_Tablet, Bag_Usb, Binteo, Button_Label_Choose, CONTACT_WITH_PARENTS, CUSTOM,
        ChatDealingMessage, ChatMisbehaviourMessage, Classroom_4_Colors, Classroom_Flat_Colors, Classroom_No_2_Colors,
        Classroom_Two_Layered, ClockTime, ConnLostMain, ControlOverClassStat, DETENTION, DIRECT_STUDENT_TO_THE_TASK,
        Deals, DeclineQuitRequestPromptText, DeclineQuitRequestReducedPromptText, DefaultTeacherName, DemoEndedLoginMsg,
        DemoModeLeftMessage, DemoTimeExpiration, DialogosDomis, DisruptiveTalkingStat, DocumentsGallery,
        ENSURE_CHARGER_TO_STUDENT, Eewkw, EkdosiKatDoma, Email, EmptyActionsNoItem, EmptyDealingsNoItem,
        /// <summary>
        /// Several names here resemble earlier members but are distinct keys with distinct values:
        /// FlowEmptyWarningBody and EmptyFlowWarningBody, DocumentGallery and DocumentsGallery,
        /// ChatTabInGame and Ui_ChatTabInGame. Code that uses one does not see the other.
        /// </summary>
        EmptyFlowWarningBody, EmptyFlowWarningTitle, EmptyLessonMessage, EmptyTechnologyNoItem, Energeiakoi, EnergyStat,
        EpidiwxeEpityxia_k, Epityxia, ErrorConnectionTimeout, ErrorNoSever, ExecAskQuestion, ExecAskToRepeatRules,
        ExecAssignToProtectEquipment, ExecAssignToWriteReflection, Fail, FailResult, GENERIC_OK, GIVE_PAPER_TO_STUDENT,
        GooglePlayDemoEnd, GooglePlayDemoEndDescription, GreatResult, HUMOR, HeaderCustomScenario, HelpHelp, HintHint,
        Hint_PlayTutorial, INCORPORATE_NAME, ImportantMaterials, ImportantNotice, ImportantPictures, Info,
        /// <summary>
        /// Names in this block mix PascalCase, ALL_CAPS and lower-case forms. Enum.ToString returns
        /// them exactly as written, and a case-sensitive Enum.Parse needs the same spelling and
        /// case.
        /// </summary>
        InvolvementStat, Jailer_EnterLicenseKey, KNOCK_ON_TABLE, KR_STR_CONNECTING, KR_STR_ERROR,
        KR_STR_NO_SESSION_FOUND, KR_STR_RETRYING_CONNECTION, LECTURE_SHOWBOARDIMAGE_START,
        LECTURE_SHOWTABLETIMAGE_START, LECTURE_TOOLTIP_CLOSETABLET, LESSON_APP_RESOLUTION_CHANGED, LESSON_DAILY_LIFE,
        LESSON_INQUIRING_QUESTION, LESSON_INTRO_TO_SUBJECT, LESSON_JOKE, LESSON_NO_WARMUP, LESSON_OF_THE_DAY,
        LESSON_PAST_EVENTS, LESSON_PRACTICE, LOOK_AT_STUDENT, Label_Bag, LayoutSelectorPanel_Description,
        LayoutSelectorPanel_Title, LectureFailureFeedbackHeader, LectureMethodDealingFor, LectureMethodDealingMade,
        LectureScore, LectureSuccessHeader, LessonPlanOverview_Segment_Time, LessonPlanOverview_Slot_Time,
        LessonPlanText, LessonSegementTime, LevelQuitingConfirmation, LicenseExpiration, LoginFailed,
        LoginWithEmailConfirm, Login_InvalidLogin, MAKE_TROUBLESHOOTER, MIND_CONTROL, MISC_SEC, MISC_SHORT_TEXT_LECTURE,
        MISSIONTEXT_SEND_IMAGE_BOARD, MISSIONTEXT_SEND_IMAGE_TABLET, MOBILE_NO_MORE_TIME, MainMenuMultiPlayer,
        MainMenuReportsPanelContent, MainMenuSinglePlayer, MainMenuTutorial, MainMenu_About, MainMenu_AboutText,
        MainMenu_Level1, MainMenu_Level2, MainMenu_NoMultiplayerRights, MainMenu_Ok, MainMenu_RepeatRequestPermission,
        /// <summary>
        /// MissionTitle1 to MissionTitle3 are consecutive: MissionTitle1 + 2 is MissionTitle3, and
        /// + 3 is MissionsHeader.
        /// </summary>
        MainMenu_RequestPermission, MainMenu_Tutorial, MapHelp, MarkEvaluation, Miepityxia, MissingRole, MissionTitle1,
        MissionTitle2, MissionTitle3, MissionsHeader, MultiPlayerCreatingRoom, MultiPlayerGetGamesList,
        MultiPlayerJoinGame, MultiPlayerRequestViaGreek, MultiPlayerRoomNameOk, MultiPlayerRoomNamePlaceholder,
        MultiPlayerRoomPublicName, MultiplayerAccessRequestText, MultiplayerPermissionRequested, NEW_PAUSE, NOTSTARTED,
        Name, NoiseStat, Notes, PASSWORD, PRIVILEGES, ParameterClassroomAttentionName, ParameterClassroomDisruptiveName,
        ParameterClassroomEnergyName, ParameterClassroomInvolvementName, ParameterClassroomNoiseName,
        ParameterClassroomRespectName, ParameterClassroomTemperName, ParameterClassroomUnderstandingName,
        ParameterTeacherAuthoritarianName, ParameterTeacherControlName, PassResult, PersonalityAgreeableness,
        PersonalityConscientiousness, PersonalityExtraversion, PersonalityNeuroticism, PersonalityOpenness,
        PlayerConnected, PlayerDisconnected, PlayerSpecConnected, PlayerSpecDisconnected, QuitConfirmationLabel,
        QuitConfirmationPromptText, RECOGNIZE, REMIND, REMOVE_ITEM, RespectTeacherStat, ResultNotPlayed, Richnei,
        SALUTE, SAY_STUDENT_NAME, SCENTEXT, SCENWAITTEXT, SEND_OUT_OF_CLASS, SEND_TO_COUNCELLOR, SEND_TO_OFFICE, SHAKE,
        SHOW_IMAGE_BOARD, SHOW_IMAGE_TABLET, SIGN_IN, SOLVED, SaveExist_err, SaveMobileReport_err, SaveReport_Err,
        SaveReport_Succ, ScenarioWith, SelectLayoutClassTab_Description, SendReportDescription,
        SinglePlayerCreateNewScenario, StarCount, StatisticsHeader, Success, Surname, Symbolikoi, SystemChatName,
        TALK_PRIVATELY, TEACHER_TOUCH_VERB, TEACHER_USE_HAND_SIGNAL_VERB, TEACHER_VERBAL_REDIRECTION_VERB,
        TEACHER_WAIT_FOR_DRAWING_VERB, TEACHER_WALK_TO_STUDENT_VERB, TEACHER_YELL_VERB, TEACH_GIVE_HOMEWORK_OUTRO,
        TEACH_GIVE_QUIZ, TEACH_USING_ABSTRACT, TEACH_USING_BOOK, TEACH_USING_CONCRETE, TEACH_USING_EBOOK,
        TEXT_CONCENTRATION_LABEL, TEXT_ENJOYMENT_LABEL, TEXT_KNOWLEDGE_LABEL, TEXT_MISBEHAVIOURS_STOPBUTTON_TOOLTIP,
        TEXT_SCOREVIEW_INVALIDREPORTNAMEWARNING, TEXT_SCOREVIEW_REPORTNAMETAKENWARNING, TEXT_SCOREVIEW_REPORTSAVEDTO,
        TEXT_SCOREVIEW_UNABLETOSAVEREPORT, TEXT_SETTINGS, TEXT_STUDENTBIOS_LABEL, TEXT_STUDENTLOG_LABEL, TIMEEXPIRED,
        TIME_OUT, TUTORIAL_USER_INTERFACE_ADJUST_ACTION_DURATION, TUTORIAL_USER_INTERFACE_CLOSE_STUDENT_PANEL,
        TUTORIAL_USER_INTERFACE_CONFIRM_LESSON_FLOW, TUTORIAL_USER_INTERFACE_DESCRIPTION,
        TUTORIAL_USER_INTERFACE_EXAMPLE_SCENARIO_1, TUTORIAL_USER_INTERFACE_FIN,
        TUTORIAL_USER_INTERFACE_MOVE_LESSON_INTO_FLOW, TUTORIAL_USER_INTERFACE_NEW_SCENARIO,
        TUTORIAL_USER_INTERFACE_OPEN_STUDENT_PANEL, TUTORIAL_USER_INTERFACE_SELECT_LESSON_PLAN,
        TUTORIAL_USER_INTERFACE_SELECT_SCENARIO, TUTORIAL_USER_INTERFACE_START_SCENARIO, TUTORIAL_USER_INTERFACE_TITLE,
        TeachingMethodsTitle, TehnologikiEpityxiaPinaka, TehnologikiEpityxiaTablet, TehnologikiPeditxia, TemperStat,
        TimelineIconTooltip, TimelineTimeStamp, TopLeftController_Concentration, TopLeftController_Enjoyment,
        TopLeftController_Knowledge, TotalLessonPlanTimeText, Tut_Complete, Tut_NotComplete, TutorialMobile,
        TutorialSelectScreenHeader,
        /// <summary>
        /// However long, this identifier is a single key, and ToString returns it verbatim,
        /// underscores included.
        /// </summary>
        Tutorial_You_can_Change_the_number_of_students_but_Make_sure_you_dont_add_more_students_than_seats_in_the_selected_classroom,
        UI_CouldNotConnectServer, UI_DemoTimeExceeded, UI_DontHaveAccount, UI_EmailPlaceholder,
        UI_ExpirationWarningMessage, UI_ExpirationWarningTitle, UI_FacebookAccountNotFound, UI_ForgotPasswordText,
        UI_NoInternetConnection, UI_PasswordPlaceholder, UI_PleaseConfirmEmailAdress, USLGDIFF, Ui_ChatTabInGame,
        Ui_ChatTabSocial, UnderstandLessonStat, UserProfile_Blocked, Video_FileLocation, VrHelmetDetected,
        WaitTeacherStart, WaitingPre, X_Classroom, X_TimeXAxes, apostoli, epeda_aporia, epeda_hxohsh, epeda_sosta,
        /// <summary>
        /// The trailing comma after the last member is valid C#, so a new member can be appended on
        /// a following line without editing this one.
        /// </summary>
        epitixi_ekxorisi, epitixi_odigiakos, ovma_xronou, xroniki_stigmi,
    }
}
