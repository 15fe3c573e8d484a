/*
 * Three lecture sections: Intro (0), During (1) and Outro (2).
 */
using System;

namespace ScenarioManagerLibrary.Enums
{
    [Serializable]
    public enum LectureSectionType
    {
        Intro,
        During,
        Outro
    }
}
