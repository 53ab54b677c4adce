// Stand-in for the trigger classes of the Task Scheduler 1.0 wrapper (Windows Task Scheduler host is absent under Mono).
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Evrefen.TaskScheduler
{
    [XmlInclude(typeof(RunOnceTrigger)), XmlInclude(typeof(DailyTrigger)), XmlInclude(typeof(WeeklyTrigger)),
     XmlInclude(typeof(MonthlyTrigger)), XmlInclude(typeof(MonthlyDOWTrigger)), XmlInclude(typeof(OnIdleTrigger)),
     XmlInclude(typeof(OnLogonTrigger)), XmlInclude(typeof(OnSystemStartTrigger))]
    public abstract class Trigger
    {
        private DateTime _beginDate = DateTime.Today;

        public DateTime BeginDate
        {
            get { return _beginDate; }
            set { _beginDate = value.Date; }
        }

        public short StartHour { get; set; }

        public short StartMinute { get; set; }
    }

    public class RunOnceTrigger : Trigger
    {
        public RunOnceTrigger() { }

        public RunOnceTrigger(DateTime runDateTime)
        {
            BeginDate = runDateTime;
            StartHour = (short)runDateTime.Hour;
            StartMinute = (short)runDateTime.Minute;
        }
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger() { DaysInterval = 1; }

        public DailyTrigger(ushort hour, ushort minutes) : this(hour, minutes, 1) { }

        public DailyTrigger(ushort hour, ushort minutes, ushort daysInterval)
        {
            StartHour = (short)hour;
            StartMinute = (short)minutes;
            DaysInterval = daysInterval;
        }

        public ushort DaysInterval { get; set; }
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger() { WeeksInterval = 1; }

        public WeeklyTrigger(short hour, short minutes, DaysOfTheWeek daysOfTheWeek) : this(hour, minutes, daysOfTheWeek, 1) { }

        public WeeklyTrigger(short hour, short minutes, DaysOfTheWeek daysOfTheWeek, short weeksInterval)
        {
            StartHour = hour;
            StartMinute = minutes;
            WeekDays = daysOfTheWeek;
            WeeksInterval = weeksInterval;
        }

        public short WeeksInterval { get; set; }

        public DaysOfTheWeek WeekDays { get; set; }
    }

    public class MonthlyTrigger : Trigger
    {
        public MonthlyTrigger() { }

        public MonthlyTrigger(short hour, short minutes, int[] daysOfMonth, MonthsOfTheYear months)
        {
            StartHour = hour;
            StartMinute = minutes;
            Days = daysOfMonth;
            Months = months;
        }

        public int[] Days { get; set; }

        public MonthsOfTheYear Months { get; set; }
    }

    public class MonthlyDOWTrigger : Trigger
    {
        public MonthlyDOWTrigger() { }

        public MonthlyDOWTrigger(short hour, short minutes, DaysOfTheWeek daysOfTheWeek, WhichWeek whichWeeks, MonthsOfTheYear months)
        {
            StartHour = hour;
            StartMinute = minutes;
            WeekDays = daysOfTheWeek;
            WhichWeeks = (short)whichWeeks;
            Months = months;
        }

        public DaysOfTheWeek WeekDays { get; set; }

        public short WhichWeeks { get; set; }

        public MonthsOfTheYear Months { get; set; }
    }

    public class OnIdleTrigger : Trigger { }

    public class OnLogonTrigger : Trigger { }

    public class OnSystemStartTrigger : Trigger { }

    public class TriggerList : List<Trigger> { }
}
