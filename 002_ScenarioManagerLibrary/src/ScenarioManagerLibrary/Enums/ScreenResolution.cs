/*
 * Selectable screen resolutions, from R640x480 (0, the default) to R1920x1080 (4).
 */
using System;

namespace ScenarioManagerLibrary.Enums
{
    [Serializable]
    public enum ScreenResolution
    {
        R640x480,
        R800x600,
        R1280x720,
        R1600x900,
        R1920x1080
    }
}
