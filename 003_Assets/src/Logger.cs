/*
 * Collects per-session statistics in static state and writes them as one XML file. It tracks
 * per-student click counts, time each panel stays open, the lecture timeline at start and in its
 * default form, the layout id, and misbehaviours the teacher dealt with or ignored. Init(true)
 * must run first: it opens a timestamped file under Logs, seeds a timer for each PanelTypes value
 * and starts the timing coroutine. WriteToFile moves the counts and misbehaviour records into the
 * LogRoot, serializes it and closes the writer. OnQuit closes the stream and resets the state.
 * When disabled, the file steps do nothing, but clicks and open panels are still recorded in
 * memory.
 */
using UnityEngine;

using Assets.Scripts;
using Assets.Scripts.Managers;

using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections;
using System;
using ScenarioManagerLibrary.LectureFlowNamespace;
using ScenarioManagerLibrary.LocalizationNamespace;

#region LOG ROOT


public class TimelineEntry
{
    [XmlAttribute]
    public string LectureName { get; set; }

    [XmlAttribute]
    public float StartTime { get; set; }

    [XmlAttribute]
    public float Duration { get; set; }

    /// <summary>
    /// Exact float equality and ordinal string comparison; either argument being null throws.
    /// </summary>
    public static bool IsEqual(TimelineEntry a, TimelineEntry b)
    {
        return string.Equals(a.LectureName, b.LectureName) && a.StartTime == b.StartTime && a.Duration == b.Duration;
    }
}

public class StudentClickCountEntry
{
    [XmlAttribute]
    public string StudentName { get; set; }

    [XmlAttribute]
    public int ClickCount { get; set; }
}

public class MisbehaviourDealEntry
{
    [XmlAttribute]
    public string MisbehaviourName { get; set; }

    [XmlAttribute]
    public string MisbehaviourActor { get; set; }

    [XmlAttribute]
    public float MisbehaviourDealTime { get; set; }
}

public class IgnoredMisbehaviourEntry
{
    [XmlAttribute]
    public string MisbehaviourActor { get; set; }

    [XmlAttribute]
    public string MisbehaviourName { get; set; }

    [XmlAttribute]
    public float MisbehaviourTime { get; set; }
}

/// <summary>
/// The object serialized as the XML root; each list is created in the constructor, so it is never
/// null until TimelineDiff runs.
/// </summary>
public class LogRoot
{
    public LogRoot()
    {
        DefaultTimeline = new List<TimelineEntry>();
        StartTimeline = new List<TimelineEntry>();
        StudentClickCountEntries = new List<StudentClickCountEntry>();
        MisbehaviourDeals = new List<MisbehaviourDealEntry>();
        IgnoredMisbehaviours = new List<IgnoredMisbehaviourEntry>();

        LayoutId = 0;
    }

    public List<TimelineEntry> DefaultTimeline { get; set; }

    public List<TimelineEntry> StartTimeline { get; set; }

    public int LayoutId;

    public List<StudentClickCountEntry> StudentClickCountEntries { get; set; }

    public List<MisbehaviourDealEntry> MisbehaviourDeals { get; set; }
    public List<IgnoredMisbehaviourEntry> IgnoredMisbehaviours { get; set; }

    /// <summary>
    /// Despite its name, equal turns true when the timelines differ: different counts, or the first
    /// differing entry, which stops the loop. If every entry matches, DefaultTimeline is set to
    /// null, so XmlSerializer leaves it out. Two empty lists also count as matching.
    /// </summary>
    public void TimelineDiff()
    {
        var equal = false;
        if (DefaultTimeline.Count == StartTimeline.Count)
        {
            for (int i = 0; !equal && i < StartTimeline.Count; i++)
            {
                equal |= !TimelineEntry.IsEqual(DefaultTimeline[i], StartTimeline[i]);
            }
        }
        else
        {
            equal = true;
        }

        if (!equal)
            DefaultTimeline = null;
    }
}

#endregion

/// <summary>
/// Logger class helps for recording necessary logs.
/// </summary>
public static class Logger
{
    #region File

    private static FileStream fileStream;
    private static StreamWriter writer;
    #endregion

    /// <summary>
    /// <c>StudentClickCounts</c> keeps record of how many times a student has been clicked during the lecture
    /// on a per student basis.
    /// </summary>
    private static readonly Dictionary<string, int> StudentClickCounts = new Dictionary<string, int>();
    private static readonly Dictionary<PanelTypes, float> PanelTimers = new Dictionary<PanelTypes, float>();
    private static readonly HashSet<PanelTypes> OpenPanels = new HashSet<PanelTypes>();

    static LogRoot _root;
    /// <summary>
    /// Created lazily on first access; OnQuit sets it to null, so the next access starts a fresh
    /// LogRoot.
    /// </summary>
    public static LogRoot Root
    {
        get { return _root ?? (_root = new LogRoot()); }
        set { _root = value; }
    }

    private static bool enabled;

    public static void Init(bool en)
    {
        enabled = en;
        if (!enabled) return;

        // In the editor dataPath is the Assets folder, so the logs go one level up in the project
        // root; CreateDirectory does nothing if the folder exists.
        var logsFolder = Application.dataPath + (Application.isEditor ? "/.." : string.Empty) + "/Logs";
        var directory = Directory.CreateDirectory(logsFolder);
        var filename = "log_";
        var date = DateTime.Now;
        // Produces log_DDMMYYYY_HHMMSS; Beautify pads single digits, so 5 becomes "05" while 12
        // stays "12".
        filename += Beautify(date.Day) + Beautify(date.Month) + Beautify(date.Year) + "_" + Beautify(date.Hour) + Beautify(date.Minute) + Beautify(date.Second);

        // The separator is a hard-coded backslash rather than Path.Combine.
        fileStream = File.Create(directory.FullName + "\\" + filename + ".xml");

        writer = new StreamWriter(fileStream);

        // Adds one timer per enum value. Calling Init(true) again without OnQuit would hit
        // duplicate keys and throw.
        foreach (PanelTypes val in System.Enum.GetValues(typeof(PanelTypes)))
        {
            PanelTimers.Add(val, 0);
        }

        CoroutineStarter.StartCoroutine(PanelTimer());
    }

    /// <summary>
    /// Left-pads values under 10 with one zero; 2024 or 45 pass through unchanged.
    /// </summary>
    private static string Beautify(int num)
    {
        return num < 10 ? ("0" + num.ToString()) : num.ToString();
    }

	public static void SetTimeline(List<TriggerActionsTuple> lectureActions, ScenarioManagerLibrary.RewardingSettingsNamespace.RewardingSettings rewardingSettings, bool atStart)
	{
        // Only the default timeline is cleared; calls with atStart true keep appending to
        // StartTimeline.
        if(!atStart)
            Root.DefaultTimeline.Clear();

        foreach (var pair in lectureActions)
        {
            // Each tuple contributes only its first action and first trigger, so empty lists
            // throw. The action is cloned before its fields are read.
            var baseAction = pair.Actions[0].Clone();
            var eventName = Localizer.Instance.GetString(baseAction.StringId);
            var eventStart = pair.Triggers[0].Time;
            var eventDuration = baseAction.Duration;

            var entry = new TimelineEntry
            {
                LectureName = eventName,
                StartTime = eventStart,
                Duration = eventDuration
            };

            if (atStart)
                Root.StartTimeline.Add(entry);
            else
                Root.DefaultTimeline.Add(entry);
        }
	}

    /// <summary>
    /// Keyed by full name, so two students with the same name share one count; the first click
    /// stores 1.
    /// </summary>
    public static void OnClickedStudent(string studentFullName)
    {
        if (StudentClickCounts.ContainsKey(studentFullName)) StudentClickCounts[studentFullName]++;
        else StudentClickCounts.Add(studentFullName, 1);
    }

    /// <summary>
    /// Each frame adds Time.deltaTime to every open panel. The loop has no exit and keeps running
    /// until its coroutine host stops.
    /// </summary>
    private static IEnumerator PanelTimer()
    {
        while (true)
        {
            foreach (var element in OpenPanels)
            {
                PanelTimers[element] += Time.deltaTime;
            }

            yield return null;
        }
    }

    /// <summary>
    /// OpenPanels is a set, so opening a panel twice counts its time once, and a single close stops
    /// it.
    /// </summary>
    public static void OnPanelOpened(PanelTypes panelType)
    {
        OpenPanels.Add(panelType);
    }

    public static void OnPanelClosed(PanelTypes panelType)
    {
        OpenPanels.Remove(panelType);
    }

    /// <summary>
    /// Counts are appended, not replaced, and the writer is closed at the end, so this is meant to
    /// run once per Init.
    /// </summary>
    public static void WriteToFile(LectureRecord lectureRecord)
    {
        if (!enabled) return;

        foreach (var pair in StudentClickCounts)
        {
            Root.StudentClickCountEntries.Add(new StudentClickCountEntry { StudentName = pair.Key, ClickCount = pair.Value });
        }
        // Runs after the timelines are final; it may null DefaultTimeline.
        Root.TimelineDiff();

        // Find all misbehaviour actions which are dealt by teacher
        var misbehaviourDealsByTeacher = lectureRecord.ActionRecords.FindAll(x => x.ExecutableAction.Actor is TeacherAvatar &&
                                                    x.ExecutableAction.TargetExecutableAction != null &&
                                                    (x.ExecutableAction.TargetExecutableAction.Action as StudentAction).DealedState != ActionDealedState.DealingIgnored);

        // Teacher actions count as deals when they target another executable whose StudentAction
        // is not in the DealingIgnored state; the entry names the targeted student and the teacher
        // action's start time.
        foreach (var misbehaviourDeal in misbehaviourDealsByTeacher)
        {
            Root.MisbehaviourDeals.Add(new MisbehaviourDealEntry
            {
                MisbehaviourActor = misbehaviourDeal.ExecutableAction.TargetExecutableAction.Actor.name,
                MisbehaviourDealTime = misbehaviourDeal.StartTime,
                MisbehaviourName = Localizer.Instance.GetString(misbehaviourDeal.ExecutableAction.TargetExecutableAction.Action.StringId)
            }
                );
        }

        // Find all misbehaviour action which are ignored by teacher
        var ignoredMisbehaviours = lectureRecord.ActionRecords.FindAll(x => x.ExecutableAction.Action is StudentAction &&
                                                                            x.ExecutableAction.Action.IsMisbehaviour &&
                                                                            (x.ExecutableAction.Action as StudentAction).DealedState == ActionDealedState.DealingIgnored);

        // Student actions flagged IsMisbehaviour and left in DealingIgnored are logged with their
        // own actor and start time.
        foreach (var ignoredM in ignoredMisbehaviours)
        {
            Root.IgnoredMisbehaviours.Add(new IgnoredMisbehaviourEntry
            {
                MisbehaviourActor = ignoredM.ExecutableAction.Actor.name,
                MisbehaviourName = Localizer.Instance.GetString(ignoredM.ExecutableAction.Action.StringId),
                MisbehaviourTime = ignoredM.StartTime
            }
                );
        }

        new XmlSerializer(typeof(LogRoot)).Serialize(writer, Root);
        // Closing the writer also closes fileStream, which is why WriteToFile cannot run a second
        // time.
        writer.Close();

        Debug.Log("written to : " + fileStream.Name);
    }

    public static void OnQuit()
    {

        // Guards against Init never having opened a file.
        if (fileStream != null) fileStream.Close();
        PanelTimers.Clear();
        StudentClickCounts.Clear();

        // Dropping the root discards all recorded entries; OpenPanels is not cleared here.
        Root = null;
    }

    public static void SetLayoutId(int id)
    {
        Root.LayoutId = id;
    }
}
