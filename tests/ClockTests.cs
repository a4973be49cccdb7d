using System;
using UnityEngine;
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

    [Fact]
    public void A_resume_redraws_the_plate_for_now()
    {
        Start();
        float forNow = Rotation("plate_main");
        GameObject.Find("plate_main").transform.localEulerAngles = new Vector3(0, 0, 0);
        Do("pause");
        Do("resume");
        Assert.Equal(forNow, Rotation("plate_main"), 0.3f);
    }
}
