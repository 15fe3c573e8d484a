namespace ScenarioManagerLibrary.AISettingsNamespace
{
    /// <summary>
    /// The preset personalities a student can have (each has a "Personality" + name StringId);
    /// Custom keeps the student's own OceanPersonality and Random draws one.
    /// </summary>
    public enum PersonalityType
    {
        Average,
        Custom,
        Random,
        Distracted,
        Extrovert,
        Introvert,
        Learner,
        Naughty,
        Nice,
        Nonconformist
    }
}
