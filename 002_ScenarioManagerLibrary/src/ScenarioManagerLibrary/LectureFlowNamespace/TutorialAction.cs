/*
 * An abstract base for tutorial steps, plus the concrete steps. Each step is a BaseAction whose
 * Clone calls its copy constructor, so a clone keeps its concrete type. Every TutorialAction
 * starts with ActorId -1. List fields are copied into new lists, while TutorialTogglePanel shares
 * its TutorialRect with its source. Only TutorialWaitForTime and TutorialWaitForPanel override
 * IsEqual to compare their own fields.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    public abstract class TutorialAction : BaseAction
    {
        public TutorialAction()
            : base()
        {
            // Setting ActorId after base() replaces whatever BaseAction's constructor put there,
            // for every tutorial step.
            ActorId = -1;
        }

        /// <summary>
        /// This adds nothing; subclasses pass their source through it to BaseAction's copy
        /// constructor.
        /// </summary>
        public TutorialAction(TutorialAction other)
            : base(other) { }
    }

    /// <summary>
    /// Like TutorialFreeRoam and TutorialMove below, this step has no fields of its own and differs
    /// only by its type.
    /// </summary>
    public class TutorialBegin : TutorialAction
    {
        public TutorialBegin() : base() { }
        public TutorialBegin(TutorialBegin other) : base(other) { }

        public override BaseAction Clone()
        {
            return new TutorialBegin(this);
        }
    }

    public class TutorialFreeRoam : TutorialAction
    {
        public TutorialFreeRoam() : base() { }
        public TutorialFreeRoam(TutorialFreeRoam other) : base(other) { }

        public override BaseAction Clone()
        {
            return new TutorialFreeRoam(this);
        }
    }

    public class TutorialMove : TutorialAction
    {
        public TutorialMove() : base() { }
        public TutorialMove(TutorialMove other) : base(other) { }

        public override BaseAction Clone()
        {
            return new TutorialMove(this);
        }
    }

    /// <summary>
    /// A step holding one TutorialToggleType, which the copy constructor carries over.
    /// </summary>
    public class TutorialToggleInteraction : TutorialAction
    {
        public TutorialToggleType ToggleType { get; set; }
        public TutorialToggleInteraction() : base() { }
        public TutorialToggleInteraction(TutorialToggleInteraction other) : base(other)
        {
            ToggleType = other.ToggleType;
        }

        public override BaseAction Clone()
        {
            return new TutorialToggleInteraction(this);
        }
    }

    /// <summary>
    /// A step naming a panel and a list of its buttons, with a toggle type; the default constructor
    /// leaves PanelButtons null until it is set.
    /// </summary>
    public class TutorialTogglePanelButtons : TutorialAction
    {
        public string PanelType { get; set; }
        public List<string> PanelButtons { get; set; }
        public TutorialToggleType ToggleType { get; set; }
        public TutorialTogglePanelButtons() : base() { }
        /// <summary>
        /// PanelButtons is copied, so edits on the clone leave the source as it was.
        /// </summary>
        public TutorialTogglePanelButtons(TutorialTogglePanelButtons other) : base(other)
        {
            PanelType = other.PanelType;
            PanelButtons = other.PanelButtons == null ? null : new List<string>(other.PanelButtons);
            ToggleType = other.ToggleType;
        }

        public override BaseAction Clone()
        {
            return new TutorialTogglePanelButtons(this);
        }
    }

    public class TutorialWaitForTime : TutorialAction
    {
        public float Time { get; set; }
        public TutorialWaitForTime() : base() { }
        public TutorialWaitForTime(TutorialWaitForTime other) : base(other)
        {
            Time = other.Time;
        }

        public override BaseAction Clone()
        {
            return new TutorialWaitForTime(this);
        }

        public override bool IsEqual(BaseAction arg)
        {
            TutorialWaitForTime obj = arg as TutorialWaitForTime;
            // Two steps match only when base.IsEqual holds and Time is exactly equal as floats:
            // 2.5 against 2.5 matches, 2.5 against 2.50001 does not.
            return base.IsEqual(arg) && obj.Time == Time;
        }
    }

    /// <summary>
    /// A step that names an object to highlight together with a toggle type; the copy constructor
    /// copies both.
    /// </summary>
    public class TutorialWorldHighlight : TutorialAction
    {
        public TutorialToggleType ToggleType { get; set; }
        public string HighlightedObjectName { get; set; }
        public TutorialWorldHighlight() : base() { }
        public TutorialWorldHighlight(TutorialWorldHighlight other) : base(other)
        {
            ToggleType = other.ToggleType;
            HighlightedObjectName = other.HighlightedObjectName;
        }

        public override BaseAction Clone()
        {
            return new TutorialWorldHighlight(this);
        }
    }

    /// <summary>
    /// A step holding a float Amount, which the copy constructor carries over.
    /// </summary>
    public class TutorialRotate : TutorialAction
    {
        public float Amount { get; set; }
        public TutorialRotate() : base() { }
        public TutorialRotate(TutorialRotate other) : base(other)
        {
            Amount = other.Amount;
        }

        public override BaseAction Clone()
        {
            return new TutorialRotate(this);
        }
    }

    public class TutorialWaitForPanel : TutorialAction
    {
        public string PanelType { get; set; }
        public TutorialToggleType ToggleType { get; set; }

        public TutorialWaitForPanel() : base() { }
        public TutorialWaitForPanel(TutorialWaitForPanel other) : base(other)
        {
            PanelType = other.PanelType;
            ToggleType = other.ToggleType;
        }

        public override BaseAction Clone()
        {
            return new TutorialWaitForPanel(this);
        }

        public override bool IsEqual(BaseAction arg)
        {
            TutorialWaitForPanel obj = arg as TutorialWaitForPanel;
            // Matches when base.IsEqual holds and both PanelType and ToggleType are equal; string
            // == is ordinal and so case-sensitive.
            return base.IsEqual(arg) && obj.PanelType == this.PanelType && obj.ToggleType == this.ToggleType;
        }
    }

    /// <summary>
    /// A step with two lists of button names and a toggle type.
    /// </summary>
    public class TutorialToggleButton : TutorialAction
    {
        public List<string> Buttons { get; set; }
        public List<string> LectureButtons { get; set; }
        public TutorialToggleType ToggleType { get; set; }
        public TutorialToggleButton() : base()
        {
            // Only Buttons is created here; LectureButtons stays null until something assigns it.
            Buttons = new List<string>();
        }

        /// <summary>
        /// Both lists are copied, so edits on the clone leave the source as it was.
        /// </summary>
        public TutorialToggleButton(TutorialToggleButton other) : base(other)
        {
            // A null list in the source stays null in the clone rather than becoming an empty
            // list.
            Buttons = other.Buttons == null ? null : new List<string>(other.Buttons);
            LectureButtons = other.LectureButtons == null ? null : new List<string>(other.LectureButtons);
            ToggleType = other.ToggleType;
        }

        public override BaseAction Clone()
        {
            return new TutorialToggleButton(this);
        }
    }

    /// <summary>
    /// Four float anchors, each saved as an XML attribute and starting at 0. XmlSerializer needs
    /// the parameterless constructor, which leaves all four anchors at 0.
    /// </summary>
    public class TutorialRect
    {
        [System.Xml.Serialization.XmlAttribute]
        public float anchMinX = 0f;
        [System.Xml.Serialization.XmlAttribute]
        public float anchMinY = 0f;
        [System.Xml.Serialization.XmlAttribute]
        public float anchMaxX = 0f;
        [System.Xml.Serialization.XmlAttribute]
        public float anchMaxY = 0f;

        public TutorialRect()
        {
        }

        /// <summary>
        /// The arguments go in the order min X, min Y, max X, max Y, so (0, 0, 1, 1) sets both min
        /// anchors to 0 and both max anchors to 1.
        /// </summary>
        public TutorialRect(float anchMinX, float anchMinY, float anchMaxX, float anchMaxY)
        {
            this.anchMinX = anchMinX;
            this.anchMinY = anchMinY;
            this.anchMaxX = anchMaxX;
            this.anchMaxY = anchMaxY;
        }
    }

    /// <summary>
    /// A step naming a panel to toggle, a panel to highlight and a title, with a TutorialRect, a
    /// toggle type and a disabled-button flag.
    /// </summary>
    public class TutorialTogglePanel : TutorialAction
    {
        public TutorialRect TutorialRect { get; set; }
        public string HighlightedPanel { get; set; }
        public TutorialToggleType ToggleType { get; set; }
        public string PanelToToggle { get; set; }
        public bool ButtonDisabled { get; set; }
        public string Title { get; set; }

        public TutorialTogglePanel() : base() { }
        public TutorialTogglePanel(TutorialTogglePanel other) : base(other)
        {
            // TutorialRect is a class, so the clone and its source share one instance, and a
            // change to its anchors shows in both.
            this.TutorialRect = other.TutorialRect;
            HighlightedPanel = other.HighlightedPanel;
            ToggleType = other.ToggleType;
            PanelToToggle = other.PanelToToggle;
            ButtonDisabled = other.ButtonDisabled;
            Title = other.Title;
        }

        public override BaseAction Clone()
        {
            return new TutorialTogglePanel(this);
        }
    }
}
