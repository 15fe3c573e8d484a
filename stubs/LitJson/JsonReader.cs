// Stand-in for LitJson's JsonReader (the type-hinting LitJson fork): holds the JSON text to read and whether it carries type hints.
namespace LitJson
{
    public class JsonReader
    {
        public JsonReader(string json_text)
        {
            Text = json_text;
        }

        internal string Text { get; private set; }

        public bool TypeHinting { get; set; }
    }
}
