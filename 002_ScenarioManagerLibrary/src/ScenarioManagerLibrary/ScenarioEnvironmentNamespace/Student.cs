using System;
using System.Collections.Generic;
using ScenarioManagerLibrary.AISettingsNamespace;
using ScenarioManagerLibrary.AISettingsNamespace.Reasoner;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.ScenarioEnvironmentNamespace;
using ScenarioManagerLibrary.VisualsNamespace;

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    /// <summary>
    /// Represents a student model
    /// </summary>
    public class Student : Human
    {
        #region Fields
        /// <summary>
        /// Fields raise property-change notifications through Changed only when set via the
        /// properties, so assign through the properties rather than the fields outside
        /// constructors.
        /// </summary>
        private string _name;
        private string _surname;
        private string _bio;
        private string _visualName;
        private StudentVisual _visual;
        private int    _deskNumber;
        /// <summary>
        /// The mind is created once per student and never replaced, so its internal state lasts for
        /// the student's whole life.
        /// </summary>
        private readonly Mind _mind;
        /// <summary>
        /// Used only while no Visual is attached; once a Visual exists, Gender reads and writes the
        /// visual's ModelGender instead.
        /// </summary>
        private Enums.GenderType _gender;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // FullName is computed from Name and SurName, so any change to either must also
                // raise FullName for bound views to refresh.
                Changed("Name");
                Changed("FullName");
            }
        }

        /// <summary>
        /// Gets or sets the surname.
        /// </summary>
        /// <value>
        /// The surname.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string SurName
        {
            get { return _surname; }
            set
            {
                _surname = value;
                Changed("SurName");
                Changed("FullName");
            }
        }

	    /// <summary>
	    /// The full name
	    /// </summary>
	    [System.Xml.Serialization.XmlIgnore]
	    public string FullName
	    {
	        // A null part formats as empty, so a student with no surname yields "Ann " with a
	        // trailing space.
	        get { return $"{Name} {SurName}"; }
        }

        /// <summary>
        /// Gets or sets the bio.
        /// </summary>
        /// <value>
        /// The bio.
        /// </value>
        public string Bio
        {
            get { return _bio; }
            // Tabs are removed on assignment, so a bio read back can differ from the one written;
            // a null value throws here.
            set { _bio = value.Replace("\t", ""); }
        }

        /// <summary>
        /// Gets or sets the name of the visual.
        /// </summary>
        /// <value>
        /// The name of the visual.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public string VisualName
        {
            get { return _visualName; }
            set
            {
                _visualName = value;
                Changed("VisualName");
            }
        }

        /// <summary>
        /// Gets or sets the visual.
        /// </summary>
        /// <value>
        /// The visual.
        /// </value>
        [System.Xml.Serialization.XmlIgnore]
        public StudentVisual Visual
        {
            get { return _visual; }
            set
            {
                _visual = value;
                Changed("Visual");
            }
        }

        /// <summary>
        /// Gets or sets the desk number.
        /// </summary>
        /// <value>
        /// The desk number.
        /// </value>
        [System.Xml.Serialization.XmlAttribute]
        public int DeskNumber
        {
            get { return _deskNumber; }
            set
            {
                _deskNumber = value;
                Changed("DeskNumber");
            }
        }

	    /// <summary>
	    /// This has no XmlIgnore, so it is serialized and decides through
	    /// ShouldSerializePersonality whether Personality is written too.
	    /// </summary>
	    public PersonalityType PersonalityType { get; set; }

		/// <summary>
		/// Gets or sets the personality.
		/// </summary>
		/// <value>
		/// The personality.
		/// </value>
		public OceanPersonality Personality { get; set; }

	    /// <summary>
	    /// Determines whether [should serialize personality].
	    /// </summary>
	    /// <returns></returns>
	    public bool ShouldSerializePersonality()
	    {
	        // Only Custom personalities are written out; for any other type the serializer omits
	        // Personality and a reload keeps the constructor's 0.5 defaults.
	        return PersonalityType == PersonalityType.Custom;
	    }

		/// <summary>
		/// Specifies the gender of the student
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
        public Enums.GenderType Gender
        {
            // The visual wins when present, so a gender set before a Visual is attached is not
            // carried onto that Visual.
            get { return Visual != null ? Visual.ModelGender : _gender; }
            set
            {
                if (Visual != null)
                    Visual.ModelGender = value;
                else
                    _gender = value;
            }
        }
        #endregion Properties

        /// <summary>
        /// One shared static generator seeds every student's mind and reasoner; System.Random is
        /// not thread-safe, so students must not be built or updated from several threads at once.
        /// </summary>
        private static readonly Random Random = new Random();

	    #region Constructors
	    /// <summary>
	    /// Initializes a new instance of the <see cref="Student"/> class.
	    /// </summary>
	    public Student()
        {
            // The mind is built before the personality is assigned, so nothing in this constructor
            // may rely on Personality.
            _mind = new Mind(Random);
            PersonalityType = PersonalityType.Average;
            // Default O, C, E, A and N are all 0.5 to match the Average personality type set just
            // above.
            Personality = new OceanPersonality(0.5f,0.5f,0.5f,0.5f, 0.5f);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Student"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        public Student(string name) : this()
        {
            Name = name;
        }
        #endregion Constructors

        /// <summary>
        /// Updates the mind.
        /// </summary>
        /// <param name="updatePrms">The update PRMS.</param>
        /// <returns></returns>
        public MindSnapshot UpdateMind(MindUpdateParams updatePrms)
        {
            // The current Personality is passed on every update, so personality changes take
            // effect on the next update without rebuilding the mind.
            return _mind.Update(updatePrms, Personality);
        }

        /// <summary>
        /// Decides the specified all actions.
        /// </summary>
        /// <param name="allActions">All actions.</param>
        /// <param name="avgParams">The avg prms.</param>
        /// <param name="distToTeacher">The dist to teacher.</param>
        /// <param name="random">The random.</param>
        /// <returns></returns>
        public Type Decide(List<StudentAction> allActions, TeacherParams avgParams, float distToTeacher, Random random)
        {
            return _mind.Decide(allActions, Personality, avgParams, distToTeacher, random);
        }

        /// <summary>
        /// Gets the mind snapshot.
        /// </summary>
        /// <returns></returns>
        public MindSnapshot GetMindSnapshot()
        {
            return _mind.GetSnapshot();
        }

        /// <summary>
        /// Actions the completed.
        /// </summary>
        /// <param name="action">The action.</param>
        public void ActionCompleted(StudentAction action)
        {
            _mind.ActionCompleted(action);
        }

        /// <summary>
        /// Overrides the internal values of mind with the given parameters
        /// </summary>
        /// <param name="prms">The PRMS.</param>
        public void OverrideMindWithSnapshot(MindSnapshot prms)
        {
            _mind.OverrideWith(prms);
        }

        /// <summary>
        /// Initializes the reasoner.
        /// </summary>
        /// <param name="reasonerType">Type of the reasoner.</param>
        /// <param name="reasonerData">The reasoner data.</param>
        public void InitializeReasoner(Type reasonerType, BaseReasonerData reasonerData)
        {
            // The reasoner type must have a constructor taking (Random, Mind, Student,
            // BaseReasonerData) in that order; a type that is not a BaseReasoner leaves the
            // reasoner null through the as cast.
            _mind.BaseReasoner = Activator.CreateInstance(reasonerType, Random, _mind, this, reasonerData) as BaseReasoner;
        }

        /// <summary>
        /// Overrides the personality with new personality.
        /// </summary>
        /// <param name="pers">The pers.</param>
        public void OverridePersonalityWithNewPersonality(OceanPersonality pers)
        {
            // Values are copied into the existing object rather than swapping the reference, so
            // any holder of the current Personality sees the new values.
            Personality.O = pers.O;
            Personality.C = pers.C;
            Personality.E = pers.E;
            Personality.A = pers.A;
            Personality.N = pers.N;
        }

        /// <summary>
        /// Applies the deal method.
        /// </summary>
        /// <param name="dealMethod">The deal method.</param>
        /// <param name="target">The target.</param>
        /// <returns></returns>
        public int ApplyDealMethod(BaseAction dealMethod, BaseAction target)
        {
            // Requires InitializeReasoner to have run first; without a reasoner this call fails on
            // a null reference.
            return _mind.BaseReasoner.ApplyDealMethod(dealMethod, target);
        }


        /// <summary>
        /// Prints the reasoner state.
        /// </summary>
        public void PrintReasonerState()
        {
            // Also requires an initialized reasoner.
            _mind.BaseReasoner.printState();
        }
    }

    /// <summary>
    /// Represents the state list of a student
    /// </summary>
    public class StudentStateList
    {
        /// <summary>
        /// Gets or sets the student states.
        /// </summary>
        /// <value>
        /// The student states.
        /// </value>
        private List<Enums.StudentStateType> StudentStates { get; set; }

        /// <summary>
        /// Determines whether the specified state contains state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        /// <c>true</c> if the specified state contains state; otherwise, <c>false</c>.
        /// </returns>
        public bool Contains(Enums.StudentStateType state)
        {
            var res = false;
            res = StudentStates.Contains(state);
            return res;
        }

        /// <summary>
        /// Adds the specified state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        public bool Add(Enums.StudentStateType state)
        {
            // Duplicates are refused, so each state appears at most once and Add returns false for
            // one already present.
            var res = Contains(state);

            if (!res)
            {
                StudentStates.Add(state);
                res = true;
            }
            else
            {
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Removes the specified state.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        public bool Remove(Enums.StudentStateType state)
        {
            // Returns true only when the state was present and removed.
            var res = Contains(state);

            if (res)
            {
                StudentStates.Remove(state);
            }
            else
            {
                res = false;
            }

            return res;
        }
        /// <summary>
        /// Determines whether the specified state is possible.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns>
        /// <c>true</c> if the specified state is possible; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPossible(Enums.StudentStateType state)
        {
            // Every state is treated as possible.
            var res = true;

            return res;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StudentStateList"/> class.
        /// </summary>
        public StudentStateList()
        {
            // The backing list is private and created here, so no caller can pass in a list that
            // holds duplicates.
            StudentStates = new List<Enums.StudentStateType>();
        }
    }
}

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    public class ActivityPaper : Item
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityPaper" /> class.
        /// </summary>
        public ActivityPaper()
        {
            // The visual name is the key used to pick the item's visual; giving the paper hands
            // out a TeacherGivePaper action.
            VisualName = "ActivityPaper";
            Action = new TeacherGivePaper();
        }
    }
}

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    public class Charger : Item
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Charger" /> class.
        /// </summary>
        public Charger()
        {
            VisualName = "Charger";
            // Using the charger maps to the TeacherEnsureChargerToStudent action.
            Action = new TeacherEnsureChargerToStudent();
        }
    }
}

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    using System;
    using System.Collections.Generic;
	using System.Linq;

    /// <summary>
    /// Holds items by reference equality, since Item does not override Equals, so two separate
    /// items of the same type can both be stored.
    /// </summary>
    public class Inventory
    {
        private readonly HashSet<Item> _items;

        /// <summary>
        /// Initializes a new instance of the <see cref="Inventory" /> class.
        /// </summary>
        public Inventory()
        {
            _items = new HashSet<Item>();
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void AddItem(Item item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetItem<T>()
            where T : Item
        {
            // When several items match, the HashSet decides which one is returned, and that order
            // is not defined; returns null when none match.
            return _items.FirstOrDefault(x => x is T) as T;
        }

        /// <summary>
        /// Cheks if the item exists in the Inventory instance.
        /// </summary>
        /// <typeparam name="T">Item type</typeparam>
        /// <returns>true if the item exists, false if not.</returns>
        public bool Exists<T>()
            where T : Item
        {
            // Matches subclasses too, so asking for a base type finds any derived item.
            return _items.Any(x => x is T);
        }

        public void RemoveItem(Item item)
        {
            // Removes only this exact instance; removing one that is absent does nothing.
            _items.Remove(item);
        }
    }
}

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    using ScenarioManagerLibrary.LectureFlowNamespace;

    /// <summary>
    /// Base for classroom objects; Action is the teacher action tied to using the item and stays
    /// null for items that set none.
    /// </summary>
    public abstract class Item
    {
        /// <summary>
        /// Gets or sets the name of the visual.
        /// </summary>
        /// <value>
        /// The name of the visual.
        /// </value>
        public string VisualName { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        public BaseAction Action { get; set; }
    }
}

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    public class SmartPen : Item
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartPen" /> class.
        /// </summary>
        public SmartPen()
        {
            // This item sets no Action, so Action stays null.
            VisualName = "SmartPen";
        }
    }
}

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    public class Tablet : Item
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Tablet" /> class.
        /// </summary>
        public Tablet()
        {
            VisualName = "Tablet";
        }
    }
}

namespace ScenarioManagerLibrary.ScenarioEnvironmentNamespace
{
    public class UsbStick : Item
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsbStick" /> class.
        /// </summary>
        public UsbStick()
        {
            VisualName = "UsbStick";
        }
    }
}
