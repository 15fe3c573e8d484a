/*
 * Loads translations keyed by StringId from XML "Word" elements, each with a Key and a Translation
 * attribute, and serves them through one shared instance. The XML comes either from a string
 * passed in directly or from a folder holding one file per language. Until one of the Initialize
 * overloads runs, Translations is null and every GetString overload returns the bare enum name.
 * Each formatting overload looks up the template, applies string.Format, and falls back to
 * Util.SplitCamelCase of the name when the key is missing or formatting throws. ParseEnum turns
 * both file names and keys into enum values, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ScenarioManagerLibrary.Common;
using System.Linq;
using System.Xml;

namespace ScenarioManagerLibrary.LocalizationNamespace
{
    public class Localizer
    {
        #region Fields
        /// <summary>
        /// The _instance
        /// </summary>
        private static Localizer _instance;
        /// <summary>
        /// Concatenated directly with the language name and ".xml" with no separator added, so the
        /// caller must pass a path ending in a directory separator.
        /// </summary>
        private string _folderPath;

        #endregion Fields

        #region Properties
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>
        /// The instance.
        /// </value>
        public static Localizer Instance
        {
            // Created lazily on first access; the instance holds no translations until Initialize
            // is called on it.
            get { return _instance ?? (_instance = new Localizer()); }
        }

        /// <summary>
        /// Gets or sets the available languages.
        /// </summary>
        /// <value>
        /// The available languages.
        /// </value>
        public List<LanguageType> AvailableLanguages { get; set; }

        /// <summary>
        /// Gets or sets the current language.
        /// </summary>
        /// <value>
        /// The current language.
        /// </value>
        public LanguageType CurrentLanguage { get; set; }

        /// <summary>
        /// Gets or sets the translations.
        /// </summary>
        /// <value>
        /// The translations.
        /// </value>
        private Dictionary<StringId, string> Translations { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the specified path.
        /// </summary>
        /// <param name="xmlString">The XML string</param>
        public void Initialize(string xmlString)
        {
            // This overload always selects English and lists only English as available, whatever
            // language the XML string holds.
            CurrentLanguage = LanguageType.English;
            AvailableLanguages = new List<LanguageType>();
            Translations = new Dictionary<StringId, string>();
            AvailableLanguages.Add(LanguageType.English);

            // Parse xml and add tanslations
            var xml = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the document are not
            // fetched.
            xml.XmlResolver = null;
            xml.LoadXml(xmlString);
            foreach (XmlNode node in xml.GetElementsByTagName(@"Word"))
            {                
                // Dictionary.Add throws on a repeated Key, ParseEnum throws on a Key that is no
                // StringId name, and a missing attribute fails on .Value, so one bad Word element
                // aborts the load part way.
                Translations.Add(ParseEnum<StringId>(node.Attributes["Key"].Value), node.Attributes["Translation"].Value);
            }            
        }


        /// <summary>
        /// Initializes the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        public void Initialize(string path, LanguageType languageType)
        {
            // Each call replaces the language list and translations, so calling again switches
            // language rather than merging.
            _folderPath = path;
            CurrentLanguage = languageType;
            AvailableLanguages = new List<LanguageType>();
            Translations = new Dictionary<StringId, string>();

            // Get available languages
            var dir = new DirectoryInfo(_folderPath);
            foreach (var file in dir.GetFiles("*.xml"))
            {
                // The language is the text before the first dot, so "Turkish.xml" yields Turkish;
                // a name that is no LanguageType member makes ParseEnum throw.
                var strLang = file.Name.Split('.')[0];
                AvailableLanguages.Add(ParseEnum<LanguageType>(strLang));
            }

            // Update to a valid language
            if (!AvailableLanguages.Any())
                return;
            // Reached only when at least one xml file was found; with none, the method has already
            // returned with an empty, non-null Translations. A requested language without its own
            // file falls back to English, and loading then throws if English.xml is absent too.
            if (!File.Exists(_folderPath + CurrentLanguage + ".xml"))
                CurrentLanguage = LanguageType.English;

            // Parse xml and add tanslations
            var xml = new XmlDocument();
            xml.XmlResolver = null;
            // The file name is folder plus enum name, e.g. "Lang/" and Turkish give
            // "Lang/Turkish.xml".
            xml.Load(_folderPath + CurrentLanguage + ".xml");
            foreach (XmlNode node in xml.GetElementsByTagName(@"Word"))
            {
                Translations.Add(ParseEnum<StringId>(node.Attributes["Key"].Value), node.Attributes["Translation"].Value);
            }
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public string GetString(StringId name)
        {
            // Before initialization the raw name such as "AskQuestion" is returned, whereas after
            // initialization a missing key goes through SplitCamelCase instead.
            if (Translations == null)
                return name.ToString();

            string res;
            if (!Translations.TryGetValue(name, out res))
                return Util.SplitCamelCase(name.ToString()); // Return the name itself

            return res;
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="arg0">The arg0.</param>
        /// <returns></returns>
        public string GetString(StringId name, object arg0)
        {
            if (Translations == null)
                return name.ToString();

            string res;
            if (!Translations.TryGetValue(name, out res))
                return Util.SplitCamelCase(name.ToString()); // Return the name itself

            // string.Format throws FormatException when the template references an index beyond
            // the supplied arguments, e.g. "{1}" with only arg0; the catch then returns the
            // fallback name instead.
            try { return string.Format(res, arg0); }
            catch { return Util.SplitCamelCase(name.ToString()); }
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="arg0">The arg0.</param>
        /// <param name="arg1">The arg1.</param>
        /// <returns></returns>
        public string GetString(StringId name, object arg0, object arg1)
        {
            if (Translations == null)
                return name.ToString();

            string res;
            if (!Translations.TryGetValue(name, out res))
                return Util.SplitCamelCase(name.ToString()); // Return the name itself

            // Same fallback as the one-argument overload, now with two arguments available to the
            // template.
            try { return string.Format(res, arg0, arg1); }
            catch { return Util.SplitCamelCase(name.ToString()); }
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="arg0">The arg0.</param>
        /// <param name="arg1">The arg1.</param>
        /// <param name="arg2">The arg2.</param>
        /// <returns></returns>
        public string GetString(StringId name, object arg0, object arg1, object arg2)
        {
            if (Translations == null)
                return name.ToString();

            string res;
            if (!Translations.TryGetValue(name, out res))
                return Util.SplitCamelCase(name.ToString()); // Return the name itself

            // Same fallback as the one-argument overload, now with three arguments available to
            // the template.
            try { return string.Format(res, arg0, arg1, arg2); }
            catch { return Util.SplitCamelCase(name.ToString()); }
        }

        /// <summary>
        /// Gets the string.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="args">The arguments</param>
        /// <returns></returns>
		public string GetString(StringId name, params object[] args)
        {
            // C# overload resolution prefers the fixed-arity overloads for zero to three
            // arguments, so this one handles four or more arguments or an explicit array; a null
            // array makes string.Format throw, which the catch turns into the fallback name.
            if (Translations == null)
                return name.ToString();

            string res;
            if (!Translations.TryGetValue(name, out res))
                return Util.SplitCamelCase(name.ToString()); // Return the name itself

            try { return string.Format(res, args); }
            catch { return Util.SplitCamelCase(name.ToString()); }
        }
        /// <summary>
        /// Gets the current language string code.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentLanguageStringCode()
        {
            // Only English ("en-US") and Turkish ("tr-TR") map to a culture code; every other
            // case, including the default, falls through to the empty string.
            switch (CurrentLanguage)
            {
                case LanguageType.Arabic:
                    break;
                case LanguageType.Bulgarian:
                    break;
                case LanguageType.Catalan:
                    break;
                case LanguageType.ChineseSimplified:
                    break;
                case LanguageType.ChineseTraditional:
                    break;
                case LanguageType.Czech:
                    break;
                case LanguageType.Danish:
                    break;
                case LanguageType.Dutch:
                    break;
                case LanguageType.English:
                    return "en-US";
                case LanguageType.Estonian:
                    break;
                case LanguageType.Finnish:
                    break;
                case LanguageType.French:
                    break;
                case LanguageType.German:
                    break;
                case LanguageType.Greek:
                    break;
                case LanguageType.HaitianCreole:
                    break;
                case LanguageType.HmongDaw:
                    break;
                case LanguageType.Hebrew:
                    break;
                case LanguageType.Hindi:
                    break;
                case LanguageType.Hungarian:
                    break;
                case LanguageType.Indonesian:
                    break;
                case LanguageType.Italian:
                    break;
                case LanguageType.Japanese:
                    break;
                case LanguageType.Klingon:
                    break;
                case LanguageType.Korean:
                    break;
                case LanguageType.Latvian:
                    break;
                case LanguageType.Lithuanian:
                    break;
                case LanguageType.Malay:
                    break;
                case LanguageType.Maltese:
                    break;
                case LanguageType.Norwegian:
                    break;
                case LanguageType.Persian:
                    break;
                case LanguageType.pIqaD:
                    break;
                case LanguageType.Polish:
                    break;
                case LanguageType.Portuguese:
                    break;
                case LanguageType.Romanian:
                    break;
                case LanguageType.Russian:
                    break;
                case LanguageType.Slovak:
                    break;
                case LanguageType.Slovenian:
                    break;
                case LanguageType.Spanish:
                    break;
                case LanguageType.Swedish:
                    break;
                case LanguageType.Thai:
                    break;
                case LanguageType.Turkish:
                    return @"tr-TR";
                case LanguageType.Ukrainian:
                    break;
                case LanguageType.Urdu:
                    break;
                case LanguageType.Vietnamese:
                    break;
                case LanguageType.Welsh:
                    break;
                default:
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Parses the enum.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public T ParseEnum<T>(string value)
        {
            // Matching ignores case, so "english" parses as English. Enum.Parse throws
            // ArgumentException for unknown names and when T is not an enum type.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        #endregion Methods
    }

}
