/*
 * Shared enums and a small interface that the communicating parties use as contract types. They
 * cover login outcomes, lesson, table and controller kinds, and flag sets for test, question and
 * network states.
 */
namespace CommunicationsClasses.Contracts
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using CommunicationsClasses.Others;

    public enum LoginStatus { Unknown, PasswordIncorrect, JustLoggined, AlreadyBeenLogined }

    /// <summary>
    /// Numbering starts at 1, so ChapterTraining is 7 and default(LessonTypes) is 0, which matches
    /// no member.
    /// </summary>
    public enum LessonTypes { Zachet = 1, ThemeTicket, SubjectTicket, ComplexTicket, SmartTicket, DifficultTicket, ChapterTraining }

    public enum ThemeTables { Chapter, Theme, ControlTypes }

    public enum ControllerType { None, Network, Local }

    [System.Flags]
    public enum TestStates
    {
        Initialized = 1,
        Started = 2,
        Finished = 4,
        Passed = 8,
        LookingThroughResults = 16,
        Practice = 64,
        EndedForcibly = 128,    // Завершён принудительно по выбору учителя
        WaitingForTicketStart = 256,
        Reserved1 = 512,
        Reserved2 = 1024,
        Saved = 2048,

        SendingErrorOccured = 4096,
        Failed = 8192,
        DownLoaded = 16384,
        WarningPassed = 32768,
        Blocked = 65536
    }

    [Flags]
    public enum QuestionStates
    {
        /// <summary>
        /// UnAnswered is 0, so HasFlag(UnAnswered) is true for every value; test for it with
        /// equality instead.
        /// </summary>
        UnAnswered = 0,
        Correct = 1,
        Mistaken = 2,
        Current = 4,
        /// <summary>
        /// Composite values: CorrectCurrent is 5, MistakenCurrent is 6, and Inactive is 7 with all
        /// three bits set.
        /// </summary>
        CorrectCurrent = Correct + Current,
        MistakenCurrent = Mistaken + Current,
        Inactive = Correct + Mistaken + Current
    }

    [Flags]
    public enum NetworkTestStates
    {
        Unknown = 0,
        Connected = 1,
        Disconnected = 2,
        ConnectionTimeOut = 4,

        TestSentToClient = 16,
        SendingErrorOccured = 32
    }

    public interface IDBObjectComm
    {
        int id { get; set; }
    }
}
