/*
 * Starts the app and checks that the clock panel reads the system time, accepting either side of a
 * minute that turns during start-up. It also checks that the plate's angle is restored within 0.3
 * degrees after a minute passes or after the app resumes.
 */
using System;
using UnityEngine;
using Xunit;

public class ClockTests : AppTest
{
    static string reading(DateTime t) => $"{t.Year}-{t.Month}-{t.Day} {t.Hour}:{t.Minute:00}";

    [Fact]
    public void The_panel_shows_the_time_of_now_in_digit_sprites_and_redraws_at_a_new_minute()
    {
        DateTime before = DateTime.Now;
        Start();
        DateTime after = DateTime.Now;
        Assert.Contains(Program.ClockReading(), new[] { reading(before), reading(after) });
        float forNow = Rotation("plate_main");

        // as a passing minute leaves it: the clock last saw, and drew, a minute ago
        Clock.flucTime("min", -1);
        Clock.diff_time = TimeSpan.Zero;
        Clock.date_current = Clock.date_current.AddMinutes(-1);
        GameObject.Find("plate_main").transform.localEulerAngles = new Vector3(0, 0, 0);
        before = DateTime.Now;
        Settle();
        after = DateTime.Now;
        Assert.Contains(Program.ClockReading(), new[] { reading(before), reading(after) });
        Assert.Equal(forNow, Rotation("plate_main"), 0.3f);

        // a start in hour zero, whose digits the first draw must not skip
        string zone = Environment.GetEnvironmentVariable("TZ");
        int utcHour = DateTime.UtcNow.Hour;
        // Etc/GMT+N is N hours behind UTC, so the local hour becomes zero: at 15 UTC, Etc/GMT-9 is
        // nine hours ahead and gives 15 + 9 = 24, which is hour 0.
        Environment.SetEnvironmentVariable("TZ", utcHour <= 12 ? "Etc/GMT+" + utcHour : "Etc/GMT-" + (24 - utcHour));
        // Makes DateTime.Now read the changed TZ instead of a cached zone.
        TimeZoneInfo.ClearCachedData();
        try
        {
            before = DateTime.Now;
            Start();
            after = DateTime.Now;
            Assert.Contains(Program.ClockReading(), new[] { reading(before), reading(after) });
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void A_resume_redraws_the_plate_for_now()
    {
        Start();
        float forNow = Rotation("plate_main");
        // With the plate turned to zero first, only the resume can bring it back to the angle for
        // now.
        GameObject.Find("plate_main").transform.localEulerAngles = new Vector3(0, 0, 0);
        Do("pause");
        Do("resume");
        Assert.Equal(forNow, Rotation("plate_main"), 0.3f);
    }
}
