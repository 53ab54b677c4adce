// Stand-in for the enums of the Task Scheduler 1.0 wrapper (Windows Task Scheduler host is absent under Mono).
using System;

namespace Evrefen.TaskScheduler
{
    [Flags]
    public enum TaskFlags
    {
        Interactive = 0x1,
        DeleteWhenDone = 0x2,
        Disabled = 0x4,
        StartOnlyIfIdle = 0x10,
        KillOnIdleEnd = 0x20,
        DontStartIfOnBatteries = 0x40,
        KillIfGoingOnBatteries = 0x80,
        RunOnlyIfDocked = 0x100,
        Hidden = 0x200,
        RunIfConnectedToInternet = 0x400,
        RestartOnIdleResume = 0x800,
        SystemRequired = 0x1000,
        RunOnlyIfLoggedOn = 0x2000
    }

    public enum TaskStatus
    {
        Ready,
        Running,
        Disabled,
        NeverRun,
        NoMoreRuns,
        NoTriggers,
        NoTriggerTime,
        NotScheduled,
        Terminated
    }

    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 0x1,
        Monday = 0x2,
        Tuesday = 0x4,
        Wednesday = 0x8,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40
    }

    [Flags]
    public enum MonthsOfTheYear : short
    {
        January = 0x1,
        February = 0x2,
        March = 0x4,
        April = 0x8,
        May = 0x10,
        June = 0x20,
        July = 0x40,
        August = 0x80,
        September = 0x100,
        October = 0x200,
        November = 0x400,
        December = 0x800
    }

    public enum WhichWeek : short
    {
        FirstWeek = 1,
        SecondWeek = 2,
        ThirdWeek = 3,
        FourthWeek = 4,
        LastWeek = 5
    }

    /// <summary>Pages of a task's property sheet.</summary>
    [Flags]
    public enum PropPages : byte
    {
        Actions = 1,
        TriggerSchedule = 2,
        Settings = 4
    }
}

namespace Evrefen.TaskScheduler.Interop
{
    /// <summary>Trigger kinds of the Task Scheduler 1.0 interface (TASK_TRIGGER_TYPE).</summary>
    public enum TaskTriggerType
    {
        TIME_TRIGGER_ONCE = 0,
        TIME_TRIGGER_DAILY = 1,
        TIME_TRIGGER_WEEKLY = 2,
        TIME_TRIGGER_MONTHLYDATE = 3,
        TIME_TRIGGER_MONTHLYDOW = 4,
        EVENT_TRIGGER_ON_IDLE = 5,
        EVENT_TRIGGER_AT_SYSTEMSTART = 6,
        EVENT_TRIGGER_AT_LOGON = 7
    }
}
