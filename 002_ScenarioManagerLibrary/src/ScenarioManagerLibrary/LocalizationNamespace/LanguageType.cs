/*
 * Lists 47 selectable languages. Arabic is 0 and therefore the default, and English is 7. Members
 * from Arabic through Welsh are in alphabetical order.
 */
using System;

namespace ScenarioManagerLibrary.LocalizationNamespace
{
    [Serializable]
    public enum LanguageType
    {
        Arabic,
        Bosnian,
        Bulgarian,
        Catalan,
        Czech,
        Danish,
        Dutch,
        English,
        Estonian,
        Finnish,
        French,
        German,
        Greek,
        HaitianCreole,
        Hebrew,
        Hindi,
        Hungarian,
        Indonesian,
        Italian,
        Japanese,
        Korean,
        Latvian,
        Lithuanian,
        Malay,
        Maltese,
        Norwegian,
        Persian,
        Polish,
        Portuguese,
        Romanian,
        Russian,
        Slovak,
        Slovenian,
        Spanish,
        Swedish,
        Thai,
        Turkish,
        Ukrainian,
        Urdu,
        Vietnamese,
        Welsh,
        /// <summary>
        /// From here on the entries are not in alphabetical order; adding new languages at the end
        /// keeps the values of all earlier members unchanged.
        /// </summary>
        ChineseSimplified,
        ChineseTraditional,
        HmongDaw,
        Klingon,
        pIqaD,
        Sinhala
    }
}
