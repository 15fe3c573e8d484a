/// <summary>
/// Global delegates and UI enums. Panning uses -1 and 1, so a cast to int gives a sign. StudentAnim
/// sets PlayGame to 21, leaving 5 to 20 unused, then continues with Hurt at 22 and SambaDancing at
/// 23. ScenbarioDescription is spelled as written.
/// </summary>
public delegate void QuitPanelOpenedHandler();

public delegate void StopMisbehavioursSignalHandler(Assets.Scripts.StudentAvatar sa);

public enum Panning
{
    ToLeft = -1,
    ToRight = 1,
}

public enum RenderingType
{
    Default,
    Percentage,
}

public enum ScenarioInfoTabs
{
    None,
    ScenbarioDescription,
    StudentInfo,
}

public enum StackPanelOrientation
{
    Vertical,
    Horizontal,
}

public enum VerticalContentAlignment
{
    Top,
    Middle,
    Bottom,
    Stretch,
}

public enum StudentAnim
{
    None,
    Idle,
    Write,
    Reading,
    HaveQuestion,
    PlayGame = 21,
    Hurt,
    SambaDancing,
    Daydream,
    CallOut,
    CallOutFrequently,
    ComeWithoutSupplies,
    Crying,
    DamageEquipment,
    Texting,
    Film,
    PlayWithTools,
    Sleep,
    Talking,
    MakeNoise,
    Argue,
    Laugh,
    Punch,
    Dodge,
    Yell,
    Whisper,
    Poke,
    PhysicalThreat,
}
