/*
 * Plain data holders with parameterless constructors and settable properties: a list of scenario
 * summaries (id, name, type, version, level, score) and an appointment that pairs a game id with
 * player names.
 */
using System.Collections.Generic;
using ScenarioManagerLibrary;
using System;

public class ScenarioInfos
{
    public ScenarioInfos()
    {
    }

    public List<ScenarioInfo> ScenarioInfoList { get; set; }
}

public class ScenarioInfo
{
    public ScenarioInfo()
    {
    }

    public int ScenarioId { get; set; }
    public string Name { get; set; }
    public string Type { get; set; }
    public string Version { get; set; }
    public int Level { get; set; }
    public float Score { get; set; }
}

public class AppointmentInfo
{
    public AppointmentInfo()
    {
    }

    public string GameId { get; set; }
    public List<string> Players { get; set; }
}
