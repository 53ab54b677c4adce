/*
 * Uint calendar identifiers; Default is 2, while DefaultCalendarAndTasks takes 0.
 */
namespace Evrefen.IDeviceLib.Data
{
    public enum KnownCalendar : uint
    {
        Default = 2,
        Birthday = 5,
        FacebookBirthday = 519,
        Reminder = 2304,
        Notification = 71,
        Inbox = 34,
        DefaultCalendarAndTasks = 0,
    }
}
