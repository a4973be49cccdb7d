using System;
using Xunit;

public class ClockTests : AppTest
{
    static string reading(DateTime t) => $"{t.Year}-{t.Month}-{t.Day} {t.Hour}:{t.Minute:00}";

    [Fact]
    public void The_panel_shows_the_time_of_now_in_digit_sprites()
    {
        DateTime before = DateTime.Now;
        Start();
        DateTime after = DateTime.Now;
        Assert.Contains(Program.ClockReading(), new[] { reading(before), reading(after) });
    }
}
