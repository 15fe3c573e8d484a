/*
 * Lists every student state or behaviour as one serializable enum, 59 members in all. Values count
 * up from Listen at 0 and carry on across the blank-line groupings.
 */
using System;

namespace ScenarioManagerLibrary.Enums
{
    [Serializable]
    public enum StudentStateType
    {
        Listen,
        DoActivity,
        TakeNote,
        Read,
        AskQuestion,
        AnswerQuestion,
        Whisper,
        Talk,
        Laugh,
        MoveInSeat,
        CallOut,
        Daydream,
        Sleep,
        PlayWithTools,
        DrawOnBook,
        PassNotes,
        WalkAroundTheClassroom,
        ComeWithoutSupplies,
        GoOut,
        ContinuouslySpeakWithNeighbor,
        CallOutFrequently,
        DisobeyTeacher,
        Hurt,
        Punch,
        Poke,
        Fight,
        DamageMaterial,
        AnswerCellphone,
        
        /// <summary>
        /// Yell is 28 because the blank line above does not restart numbering, so inserting a
        /// member anywhere earlier shifts the value of every member after it.
        /// </summary>
        Yell,
        Bully,
        PhysicalTreaten,
        Argue,
        Taunt,
        Insult,
        CommentFrequently,
        MoveOnSeatFrequently,
        BeOutOfDesk,
        DaydreamFrequently,
        InjureSelf,
        InjureOtherPerson,
        PlayGame,
        IdleSurfOnInternet,
        PersonalWork,
        SendInstantMessage,
        WriteTextMessage,
        HackTeachersLaptop,
            
        /// <summary>
        /// Film is 46.
        /// </summary>
        Film,
        TakePhotograph,
        Tape,
        
        /// <summary>
        /// Idle is 49, and MakeNoise, the last member, is 58.
        /// </summary>
        Idle,
        HaveQuestion,
        LowBattery,
        ComeWithoutTablet,
        DamageEquipment,
        AskForPermission,
        ArriveLate,
        Sit,
        OpenBook,
        MakeNoise
    }
}
