/*
 * Checks the rules beneath the jobs: the month table that turns the date marker and the plate, the
 * clock's digit padding, and the table's edges with its 9:00 change of day. It also covers the
 * time kept on a turned plate, the place digits on the cover, and the cover's bounds and scales.
 * Some tests call Plate's static methods directly to set a year, a time or a place without
 * buttons. Results are read back through sprites, rotations and positions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, reached through the calls that use them.</summary>
public class RuleTests : AppTest
{
    /// <summary>
    /// Reads the sprite names of several objects in order, so a whole row of digits is compared at
    /// once.
    /// </summary>
    static string[] sprites(params string[] names) => names.Select(Sprite).ToArray();

    [Fact]
    public void The_date_marker_and_the_plate_turn_by_the_month_table()
    {
        Start();
        StepTo(new DateTime(2024, 2, 28, 12, 0, 0));
        // February runs to 58.1 degrees in 28 days, whatever the year
        Assert.Equal(360 - (30.5f + 27.6f / 28 * 27), Rotation("spr_markerDate"), 2);
        Do("click up_day");
        // 2024 has a February 29, at 57.614, and March 1 follows at 58.342.
        Assert.Equal(360 - 57.614f, Rotation("spr_markerDate"), 2);
        Do("click up_day");
        Assert.Equal(360 - 58.342f, Rotation("spr_markerDate"), 2);

        // December closes the circle at 360; the marker's angle past -180 is wrapped
        StepTo(new DateTime(2024, 12, 31, 12, 0, 0));
        // December 31 is day index 30: 329.445 + 30.555 / 31 * 30 ≈ 359.015, so the marker sits at
        // about 0.985 and the plate, half a turn on, wraps to about 179.015.
        float day = 329.445f + (360 - 329.445f) / 31 * 30;
        Assert.Equal(360 - day, Rotation("spr_markerDate"), 2);
        Assert.Equal(day + 180 - 360, Rotation("plate_main"), 2);
    }

    [Fact]
    public void Short_years_are_blank_in_front_and_the_minute_keeps_its_zero()
    {
        Start();
        foreach ((int year, string[] digits) in new[] {
            (987, new[] { "digitn", "digit9", "digit8", "digit7" }),
            (45, new[] { "digitn", "digitn", "digit4", "digit5" }),
            (5, new[] { "digitn", "digitn", "digitn", "digit5" }) })
        {
            // The year moves by its difference from the shown one; 987 gets one blank digit in
            // front, 45 two and 5 three.
            Plate.flucMove("year", year - Clock.date_app.Year, false);
            Assert.Equal(digits, sprites("yyyy", "yyy", "yy", "y"));
        }
        Plate.flucMove("hour", 7 - Clock.date_app.Hour, false);
        Plate.flucMove("min", 7 - Clock.date_app.Minute, false);
        // At 07:07 the hour's tens place is blank while the minute keeps its leading 0.
        Assert.Equal(new[] { "digitn", "digit7", "digit0", "digit7" }, sprites("hh", "h", "nn", "n"));
    }

    [Fact]
    public void Before_nine_the_bodies_stand_as_on_the_day_before()
    {
        Start();
        StepTo(new DateTime(2022, 3, 4, 12, 0, 0));
        float dayBefore = Rotation("MOO");
        StepTo(new DateTime(2022, 3, 5, 8, 59, 0));
        // At 8:59 the Moon stands exactly where it did on the day before; one minute on, at 9:00,
        // it moves.
        Assert.Equal(dayBefore, Rotation("MOO"));
        Do("click up_min");
        Assert.NotEqual(dayBefore, Rotation("MOO"));
    }

    [Fact]
    public void Before_the_table_s_first_day_the_bodies_and_the_down_buttons_hide()
    {
        Start();
        // 9:00 on this day is the table's first time; one minute earlier the Sun hides, dw_min
        // hides and up_min stays.
        StepTo(new DateTime(2018, 1, 1, 9, 0, 0));
        Assert.True(Shown("SUN"));
        Do("click dw_min");
        Assert.False(Shown("SUN"));
        Assert.True(Shown("up_min"));
        Assert.False(Shown("dw_min"));
    }

    [Fact]
    public void Turning_the_plate_past_midnight_stays_on_the_shown_day()
    {
        Start();
        StepTo(new DateTime(2022, 6, 10, 23, 50, 0));
        DateTime before = Clock.date_app;
        Do("rotate plate_main 5");
        // 23:50 plus 5 degrees, or 20 minutes, is 00:10, kept on June 10 rather than rolled to
        // June 11, within a second.
        Assert.InRange((Clock.date_app - before.Date.Add(before.AddMinutes(20).TimeOfDay)).TotalSeconds, -1, 1);
    }

    [Fact]
    public void The_place_on_the_cover_shows_south_west_and_one_to_three_digits()
    {
        Start();
        string[] place = { "lat_info", "lat_num2", "lat_num1", "long_info", "long_num3", "long_num2", "long_num1" };
        // -5, -75 shows south and west with blank leading places; 0 counts as north; -170 fills
        // all three longitude digits.
        Plate.upDateLocate(-5, -75);
        Assert.Equal(new[] { "dir_s", "digitn", "digit5", "dir_w", "digitn", "digit7", "digit5" }, sprites(place));
        Plate.upDateLocate(12, 9);
        Assert.Equal(new[] { "dir_n", "digit1", "digit2", "dir_e", "digitn", "digitn", "digit9" }, sprites(place));
        Plate.upDateLocate(0, -170);
        Assert.Equal(new[] { "dir_n", "digitn", "digit0", "dir_w", "digit1", "digit7", "digit0" }, sprites(place));
        Assert.Equal(360 - 307, Rotation("starfield"), 2);
    }

    [Fact]
    public void The_cover_is_held_within_the_screen_and_its_scales()
    {
        Start();
        // The horizontal limit scales with the screen's width over its height, about 2.667 here,
        // while the vertical limit stays 1.5.
        float limitX = 1.5f * 1920 / 1080;
        Do("drag plate_cover 9 0");
        Assert.Equal(new Vector3(limitX, 0, 0), Position("plate_cover"));
        Do("drag plate_cover -20 0");
        Assert.Equal(new Vector3(-limitX, 0, 0), Position("plate_cover"));
        Do("drag plate_cover 0 5");
        Assert.Equal(new Vector3(-limitX, 1.5f, 0), Position("plate_cover"));
        Do("drag plate_cover 0 -5");
        Assert.Equal(new Vector3(-limitX, -1.5f, 0), Position("plate_cover"));

        // below the default scale or above the largest, the last good state comes back
        Do("pinch plate_cover 0.5");
        // 0.28 times 0.5 is 0.14, below the default, and 0.56 times 2 is 1.12, above the largest,
        // so both pinches keep the scale they had.
        Assert.Equal(0.28f, Scale("plate_cover"), 3);
        Do("pinch plate_cover 2");
        Assert.Equal(0.56f, Scale("plate_cover"), 3);
        Do("pinch plate_cover 2");
        Assert.Equal(0.56f, Scale("plate_cover"), 3);

        // a larger cover may drift further: two more at twice the default scale
        Do("drag plate_cover -1.5 0");
        Assert.Equal(-limitX - 1.5f, Position("plate_cover").x, 3);
        // The main plate follows the cover's position.
        Assert.Equal(Position("plate_cover"), Position("plate_main"));
        // a diagonal drag is held on both axes
        Do("drag plate_cover 9 9");
        // Both axes stop at the enlarged limits: limitX + 2 across and 1.5 + 2 = 3.5 up.
        Assert.Equal(new Vector3(limitX + 2, 3.5f, 0), Position("plate_cover"));
    }
}
