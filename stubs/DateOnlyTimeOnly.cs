// Stand-in for System.DateOnly and System.TimeOnly of .NET 6+, which net48 lacks: only the
// members this code calls. Compiled into the projects that use them.
namespace System
{
    internal readonly struct DateOnly
    {
        private readonly DateTime date;

        private DateOnly(DateTime date) => this.date = date.Date;

        public int Year => date.Year;

        public int Month => date.Month;

        public int Day => date.Day;

        public static DateOnly FromDateTime(DateTime dateTime) => new DateOnly(dateTime);

        public DateTime ToDateTime(TimeOnly time) => date + time.ToTimeSpan();
    }

    internal readonly struct TimeOnly
    {
        private readonly TimeSpan time;

        public TimeOnly(int hour, int minute) => time = new TimeSpan(hour, minute, 0);

        public TimeSpan ToTimeSpan() => time;
    }
}
