using System.ComponentModel;
using ScenarioManagerLibrary.CommonNamespace;
using EditorAttribute = ScenarioManagerLibrary.CommonNamespace.EditorAttribute;

namespace ScenarioManagerLibrary.LectureFlowNamespace
{
    /// <summary>
    /// Represents an action which student answers given teachers call cell phone action.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AnswerCellphone : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnswerCellphone"/> class.
        /// </summary>
        public AnswerCellphone()
        {
            // The copy constructor takes the name from the source, so this default applies only to
            // new instances.
            Name = "AnswerCellphone";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AnswerCellphone"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public AnswerCellphone(AnswerCellphone other) : base(other)
        {
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            // Clone keeps the same Id, so the copy and the source share an identity.
            return new AnswerCellphone(this);
        }
    }

    /// <summary>
    /// Represents a student action which student answers a particular question by teacher.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AnswerQuestion : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnswerQuestion"/> class.
        /// </summary>
        public AnswerQuestion()
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AnswerQuestion"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public AnswerQuestion(AnswerQuestion other) : base(other)
        {

        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new AnswerQuestion(this);
        }
    }

    /// <summary>
    /// Represents an action which student argues with given others.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Argue : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Argue"/> class.
        /// </summary>
        public Argue()
        {
            Name = "Argue";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Argue"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public Argue(Argue other) : base(other)
        {
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new Argue(this);
        }
    }

    /// <summary>
    /// Represents an action which student walks in the classroom late.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ArriveLate : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArriveLate"/> class.
        /// </summary>
        public ArriveLate()
        {
            Name = "ArriveLate";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ArriveLate"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public ArriveLate(ArriveLate other) : base(other)
        {
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new ArriveLate(this);
        }
    }

    /// <summary>
    /// Represents an action which students ask to get permission from teacher.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AskForPermission : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AskForPermission"/> class.
        /// </summary>
        public AskForPermission()
        {
            Name = "AskForPermission";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="AskForPermission"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public AskForPermission(AskForPermission other) : base(other)
        {

        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new AskForPermission(this);
        }
    }

    /// <summary>
    /// Represents an action which student asks a question.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AskQuestion : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AskQuestion"/> class.
        /// </summary>
        public AskQuestion()
        {
            // This name differs from the class name, while StringId is looked up by type name, so
            // the two do not agree.
            Name = "AskQuestion  action.";
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AskQuestion"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public AskQuestion(AskQuestion other) : base(other)
        {
            
        }
        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new AskQuestion(this);
        }
    }

    /// <summary>
    /// Represents an action which student stands up from his place and goes randomly across the classroom.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class BeOutOfDesk : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BeOutOfDesk"/> class.
        /// </summary>
        public BeOutOfDesk()
        {
            Name = "BeOutOfDesk";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="BeOutOfDesk"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public BeOutOfDesk(BeOutOfDesk other) : base(other)
        {
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new BeOutOfDesk(this);
        }
    }

    /// <summary>
    /// Represents an action which student manipulates another student verbally, too.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Bully : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Bully"/> class.
        /// </summary>
        public Bully()
        {
            Name = "Bully";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Bully"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public Bully(Bully other) : base(other)
        {
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new Bully(this);
        }
    }

    /// <summary>
    /// Represents an action which student calls out to student.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CallOut : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallOut"/> class.
        /// </summary>
        public CallOut()
        {
            Name = "CallOut";
            
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CallOut"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public CallOut(CallOut other) : base(other)
        {
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new CallOut(this);
        }
    }

    /// <summary>
    /// Represents an action which student calls out to student frequently.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CallOutFrequently : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallOutFrequently"/> class.
        /// </summary>
        public CallOutFrequently()
        {
            Name = "CallOutFrequently";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CallOutFrequently"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public CallOutFrequently(CallOutFrequently other) : base(other)
        {
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new CallOutFrequently(this);
        }
    }

    /// <summary>
    /// Represents an action which student clicks the blackboard.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ClickOnBoard : StudentAction
    {
        #region Fields        
        /// <summary>
        /// Gets or sets the type of the click.
        /// </summary>
        /// <value>
        /// The type of the click.
        /// </value>
        [Editor]
        public string ClickType;
        /// <summary>
        /// Gets or sets the click x.
        /// </summary>
        /// <value>
        /// The click x.
        /// </value>
        [Editor]
        public float ClickX;
        /// <summary>
        /// Gets or sets the click y.
        /// </summary>
        /// <value>
        /// The click y.
        /// </value>
        [Editor]
        public float ClickY;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ClickOnBoard"/> class.
        /// </summary>
        public ClickOnBoard()
        {
            // Like AskQuestion, the name has a suffix and does not equal the type name.
            Name = "ClickOnBoard action.";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ClickOnBoard"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public ClickOnBoard(ClickOnBoard other) : base(other)
        {
            // The click fields are public fields, not properties, so they must be copied here by
            // hand or a clone loses them.
            ClickType = other.ClickType;
            ClickX = other.ClickX;
            ClickY = other.ClickY;
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new ClickOnBoard(this);
        }
        #endregion Constructors
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CloseBoard : StudentAction
    {
        public BoardType BoardType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseBoard"/> class.
        /// </summary>
        public CloseBoard()
        {
            Name = "CloseBoard";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloseBoard"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public CloseBoard(CloseBoard other) : base(other)
        {
            // The board type must be copied here as well, because the base copy constructor does
            // not know about it.
            BoardType = other.BoardType;
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new CloseBoard(this);
        }
    }

    /// <summary>
    /// Represents an action which student comes to class without any supplies.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ComeWithoutSupplies : StudentAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComeWithoutSupplies"/> class.
        /// </summary>
        public ComeWithoutSupplies()
        {
            Name = "ComeWithoutSupplies";

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ComeWithoutSupplies"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public ComeWithoutSupplies(ComeWithoutSupplies other)
            : base(other)
        {}

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns></returns>
        public override BaseAction Clone()
        {
            return new ComeWithoutSupplies(this);
        }
    }
}
