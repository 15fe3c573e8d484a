/*
 * Defines two student actions, OpenTablet and OpenBook, each with a plain Name, a copy constructor
 * and a Clone. Both override ToString so their display text comes from the localizer rather than
 * from Name.
 */
using System.ComponentModel;
namespace ScenarioManagerLibrary
{
	namespace LectureFlowNamespace
	{
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class OpenTablet : StudentAction
		{
			public OpenTablet()
			{
                Name = "OpenTablet";
			}

		    public OpenTablet(OpenTablet other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        return new OpenTablet(this);
		    }

            public override string ToString()
            {
                // Looked up on every call rather than cached.
                return LocalizationNamespace.Localizer.Instance.GetString(LocalizationNamespace.StringId.OpenTablet);
            }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class OpenBook : StudentAction
		{
			public OpenBook()
			{
                Name = "OpenBook";
			}

		    public OpenBook(OpenBook other)
                : base(other)
		    {
		    }

		    public override BaseAction Clone()
		    {
		        return new OpenBook(this);
		    }

            public override string ToString()
            {
                // Same lookup as OpenTablet.ToString, with the OpenBook string id.
                return LocalizationNamespace.Localizer.Instance.GetString(LocalizationNamespace.StringId.OpenBook);
            }
		}

	}
}
