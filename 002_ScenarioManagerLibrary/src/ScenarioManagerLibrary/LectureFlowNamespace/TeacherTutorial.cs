/*
 * A teacher action holding tutorial settings: names of UI buttons, panels, items and a focus
 * object, several on/off flags, and a 3D object position. The default constructor limits
 * AvailablePlacements to Classroom and Corridor. The copy constructor copies each property one by
 * one, and Clone uses it, so the clone keeps this concrete type.
 */
using ScenarioManagerLibrary.LocalizationNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public class TeacherTutorial : TeacherAction
    {
        public string Positioning { get; set; }
		public string ButtonName { get; set; }
		public bool ButtonEnable { get; set; }
        public string PanelName { get; set; }
        public string PanelCloseHighlight { get; set; }
        public bool PanelEnable { get; set; }
		public string ButtonHighlightName { get; set; }
		public bool IsControlButtonClick { get; set; }
        public string FocusObjectName { get; set; }
		public string LectureButtonName { get; set; }
		public bool LectureButtonEnable { get; set; }
        public string ItemName { get; set; }
        public bool ItemEquipUnequip { get; set; }
        public bool SuspendLecture { get; set; }
        public bool PauseGame { get; set; }
        public bool PressedOkButton { get; set; }

        /// <summary>
        /// The leading underscore is needed because a C# identifier cannot start with a digit.
        /// </summary>
        public bool _3DObjectEnable { get; set; }
        public float _3DObjectPosX { get; set; }
        public float _3DObjectPosY { get; set; }
        public float _3DObjectPosZ { get; set; }

        // Constructors

        public TeacherTutorial() : base()
        {
            // This array replaces whatever the base constructor set, so after construction
            // AvailablePlacements holds exactly these two values.
            AvailablePlacements = new Placement[] { Placement.Classroom, Placement.Corridor };
        }

        /// <summary>
        /// Copies every property; any new property must be added here or Clone drops it.
        /// </summary>
        public TeacherTutorial(TeacherTutorial other)
            : base(other)
        {
			// AvailablePlacements is not assigned here, so a clone's placements come from the
			// TeacherAction copy constructor.
			Positioning = other.Positioning;
			ButtonName = other.ButtonName;
			ButtonEnable = other.ButtonEnable;
            PanelName = other.PanelName;
            PanelCloseHighlight = other.PanelCloseHighlight;
            PanelEnable = other.PanelEnable;
            ButtonHighlightName = other.ButtonHighlightName;
            IsControlButtonClick = other.IsControlButtonClick;
            FocusObjectName = other.FocusObjectName;
            LectureButtonName = other.LectureButtonName;
            LectureButtonEnable = other.LectureButtonEnable;
            ItemName = other.ItemName;
            ItemEquipUnequip = other.ItemEquipUnequip;
            SuspendLecture = other.SuspendLecture;
            this.PauseGame = other.PauseGame;
            PressedOkButton = other.PressedOkButton;
            _3DObjectEnable = other._3DObjectEnable;
            _3DObjectPosX = other._3DObjectPosX;
            _3DObjectPosY = other._3DObjectPosY;
            _3DObjectPosZ = other._3DObjectPosZ;
        }

        /// <summary>
        /// Every copied property is a string or a value type, so changing a property on the clone
        /// does not change the source.
        /// </summary>
        public override BaseAction Clone()
        {
            return new TeacherTutorial(this);
        }
    }
}
