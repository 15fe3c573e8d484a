using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ScenarioManagerLibrary.LectureFlowNamespace;

namespace ScenarioManagerLibrary.Common
{
    public static class Util
    {
        private static readonly System.Random random = new System.Random();
        private static Type[] typesToSerialize;

        /// <summary>
        /// The concrete action and trigger classes, for XmlSerializer to write and read lists of
        /// BaseAction and KarmaTrigger. Built once from BaseAction.Types and KarmaTrigger.Types.
        /// </summary>
        public static Type[] TypesToSerialize
        {
            get
            {
                if (typesToSerialize == null)
                {
                    typesToSerialize = BaseAction.Types.Concat(KarmaTrigger.Types).ToArray();
                }
                return typesToSerialize;
            }
        }

        /// <summary>
        /// A readable stream over the UTF-8 bytes of the text.
        /// </summary>
        public static Stream GenerateStreamFromString(string s)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(s));
        }

        /// <summary>
        /// "TeacherLookAtStudent" gives "Teacher Look At Student".
        /// </summary>
        public static string SplitCamelCase(this string str)
        {
            return Regex.Replace(Regex.Replace(str, @"(\P{Ll})(\P{Ll}\p{Ll})", "$1 $2"), @"(\p{Ll})(\P{Ll})", "$1 $2");
        }

        public static bool Empty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        /// <summary>
        /// Parses the enum member of that name; an unknown name throws ArgumentException.
        /// </summary>
        public static T GetEnum<T>(this string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }

        /// <summary>
        /// A random element, or the default value (null) when there is none.
        /// </summary>
        public static T Random<T>(this IEnumerable<T> source)
        {
            var list = source.ToList();
            if (list.Count == 0)
                return default(T);
            return list[random.Next(list.Count)];
        }

        /// <summary>
        /// Seconds as "mm:ss", e.g. 75 gives "01:15".
        /// </summary>
        public static string TimeFormat(int seconds)
        {
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }
    }
}
