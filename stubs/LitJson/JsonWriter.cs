// Stand-in for LitJson's JsonWriter (the type-hinting LitJson fork): writes into the given StringBuilder, with type hints when asked.
using System.Text;

namespace LitJson
{
    public class JsonWriter
    {
        public JsonWriter(StringBuilder sb)
        {
            Builder = sb;
        }

        internal StringBuilder Builder { get; private set; }

        public bool TypeHinting { get; set; }
    }
}
