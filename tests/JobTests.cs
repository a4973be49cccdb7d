/*
 * Drives the app through its input commands, one test for each job a user does. Each test checks
 * the outcome on scene objects, sprites, the clock's offset and saved preferences. Every test
 * begins with Start(), and some call it again partway through to check what survives a restart.
 * StepTo fixes the shown time first wherever a result depends on the date. Program.Run is used
 * where two commands must follow each other with no settling in between, and Settle() is called
 * after them. The static helpers turn image positions and turns back into sky coordinates, so
 * placements can be checked against known astronomy.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, each driven by the example's own input commands.</summary>
public class JobTests : AppTest
{
    /// <summary>
    /// The seven bodies that the planets button and the settings switch act on; one test checks
    /// every one of them.
    /// </summary>
    static readonly string[] bodies = { "SUN", "MOO", "MER", "VEN", "MAR", "JUP", "SAT" };

    /// <summary>A body's declination, read back from how far its image sits from the pole.</summary>
    static float declination(string body) => 90f * (1f - GameObject.Find(body + "_img").transform.localPosition.y / 5.26f);

    /// <summary>A body's right ascension, read back from its turn on the chart.</summary>
    static float rightAscension(string body) => ((90 - Rotation(body)) % 360 + 360) % 360;

    [Fact]
    public void Stepper_and_shuttle_buttons_step_the_shown_time()
    {
        Start();
        StepTo(new DateTime(2024, 3, 31, 12, 0, 0));
        // From 2024-03-31 12:00, a year up gives 2025-03-31 and a month down clamps to 2025-02-28.
        // A day up then gives 03-01, an hour up 13:00 and a minute down 12:59.
        foreach (string button in new[] { "up_year", "dw_month", "up_day", "up_hour", "dw_min" })
            Do("click " + button);
        // a month back from March 31 is the last day of February
        Assert.Equal("2025-03-01 12:59", Clock.date_app.ToString("yyyy-MM-dd HH:mm"));
        // The program's own reading pads only the minute, so the same time reads as 2025-3-1
        // 12:59.
        Assert.Equal($"{Clock.date_app.Year}-{Clock.date_app.Month}-{Clock.date_app.Day} {Clock.date_app.Hour}:{Clock.date_app.Minute:00}", Program.ClockReading());

        Do("click stepper_reset");
        // The reset goes back to the real time, so the shuttle steps below start from a zero
        // offset.
        Assert.Equal(TimeSpan.Zero, Clock.diff_time);

        // fast: 3 minutes every frame; step: 3 minutes every fifth frame, the first at once
        Do("press btn_fast_R");
        for (int i = 0; i < 4; i++)
            PlayerLoop.Frame(0.02f);
        Do("release btn_fast_R");
        // The expected 15 minutes is five steps of 3 against four frames run, so the press itself
        // adds a step.
        Assert.Equal(TimeSpan.FromMinutes(15), Clock.diff_time);
        Do("press btn_step_L");
        for (int i = 0; i < 5; i++)
            PlayerLoop.Frame(0.02f);
        Do("release btn_step_L");
        // From 15, two steps back of 3 minutes leave 9: the step taken at once and the one at the
        // fifth frame.
        Assert.Equal(TimeSpan.FromMinutes(9), Clock.diff_time);
    }

    [Fact]
    public void Turning_the_plate_by_hand_scrolls_the_time()
    {
        Start();
        StepTo(DateTime.Today.AddHours(12));
        TimeSpan before = Clock.diff_time;
        float plateBefore = Rotation("plate_main");

        Do("rotate plate_main 2.5");

        // 2.5 degrees gives 10 minutes, four minutes a degree, so a full turn of 360 degrees spans
        // 24 hours.
        Assert.Equal(TimeSpan.FromMinutes(10), Clock.diff_time - before);
        Assert.Equal((plateBefore + 2.5f) % 360, Rotation("plate_main"), 2);
        Assert.False(Plate.clock_flag);
    }

    [Fact]
    public void The_star_button_stops_and_resumes_following_the_clock()
    {
        Start();
        Do("click up_day");
        // A button step detaches the display from the real clock, and the star sprite shows it.
        Assert.False(Plate.clock_flag);
        Assert.Equal("off", Sprite("disp_star"));

        // while the plate still turns, the star is not taken
        Program.Run("click dw_day");
        Program.Run("click disp_star");
        Assert.False(Plate.clock_flag);
        Settle();

        Do("click disp_star");
        Assert.True(Plate.clock_flag);
        Assert.Equal("on", Sprite("disp_star"));
        // Taking the star again drops the offset to zero, so the display follows the real time.
        Assert.Equal(TimeSpan.Zero, Clock.diff_time);

        Do("click disp_star");
        Assert.False(Plate.clock_flag);
        Assert.Equal("off", Sprite("disp_star"));
    }

    [Fact]
    public void The_cover_zooms_moves_and_is_kept_in_the_screen_when_it_turns()
    {
        Start();
        Do("tap plate_cover");
        // The first tap zooms to 0.5 and lifts the cover to y 1.7; the second tap returns it to
        // the default scale of 0.28.
        Assert.Equal(new Vector3(0, 1.7f, 0), Position("plate_cover"));
        Assert.Equal(0.5f, Scale("plate_cover"));
        Do("tap plate_cover");
        Assert.Equal(0.28f, Scale("plate_cover"));
        Do("click btn_zoomNightTime");
        Assert.Equal(new Vector3(-2.6f, -2.1f, 0), Position("plate_cover"));
        Do("click btn_zoomReset");
        Assert.Equal(new Vector3(0, 0, 0), Position("plate_cover"));

        // In the default landscape screen a drag to (2, 0.5) stays within the bounds. A portrait
        // 1080 by 1920 screen narrows the horizontal bound to 1.5, pulling the cover in, and the
        // main plate moves with it.
        Do("drag plate_cover 2 0.5");
        Assert.Equal(new Vector3(2, 0.5f, 0), Position("plate_cover"));
        Do("screen 1080 1920");
        Assert.Equal(new Vector3(1.5f, 0.5f, 0), Position("plate_cover"));
        Assert.Equal(Position("plate_cover").x, Position("plate_main").x);
    }

    [Fact]
    public void Bodies_are_placed_from_the_table_and_hidden_outside_it()
    {
        Start();
        // On this date Jupiter and Saturn stood closest together. The Sun was at the December
        // solstice, near right ascension 270 and declination -23.44, so the table's placements can
        // be checked against the sky.
        StepTo(new DateTime(2020, 12, 21, 12, 0, 0));
        Assert.InRange(Math.Abs(angleBetween(Rotation("JUP"), Rotation("SAT"))), 0, 0.5f);
        Assert.InRange(Math.Abs(declination("JUP") - declination("SAT")), 0, 0.3f);
        Assert.InRange(declination("SUN"), -23.5f, -23.3f);
        Assert.InRange(rightAscension("SUN"), 269.3f, 269.8f);

        // The last day of 2028 is the edge of the table, so a year up leaves it and the bodies and
        // the year-up button go away. A year down shows the planets group again, with the Sun
        // still off from the planets click just before.
        StepTo(new DateTime(2028, 12, 31, 12, 0, 0));
        Do("click btn_planets");
        Do("click up_year");
        Assert.False(Shown("planets"));
        Assert.False(Shown("btn_planets"));
        Assert.False(Shown("up_year"));
        Do("click dw_year");
        Assert.True(Shown("planets"));
        Assert.False(Shown("SUN"));
        Assert.True(Shown("up_year"));
        Do("click btn_planets");
        Assert.True(Shown("SUN"));

        // on a device that writes a half as 0,5, or counts its years from another era
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            foreach (string name in new[] { "de-DE", "th-TH" })
            {
                CultureInfo.CurrentCulture = new CultureInfo(name);
                Start();
                StepTo(new DateTime(2020, 12, 21, 12, 0, 0));
                Assert.InRange(rightAscension("SUN"), 269.3f, 269.8f);
            }
            // This still runs under th-TH, the last culture of the loop, so the table's edge must
            // hold there too.
            StepTo(new DateTime(2028, 12, 31, 12, 0, 0));
            Do("click up_year");
            Assert.False(Shown("up_year"));
            Assert.True(Shown("dw_year"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>The difference of two angles, folded into -180 to 180.</summary>
    static float angleBetween(float a, float b) => ((a - b) % 360 + 540) % 360 - 180;

    [Fact]
    public void Planets_switch_off_and_on_and_stay_so_after_a_restart()
    {
        Start();
        Do("click btn_planets");
        Assert.All(bodies, body => Assert.False(Shown(body)));

        // After the second Start() the bodies are still off, so the switch state is kept.
        Start();
        Assert.All(bodies, body => Assert.False(Shown(body)));
        Do("click btn_planets");
        Assert.All(bodies, body => Assert.True(Shown(body)));
        Do("click btn_setting");
        // This settings switch hides the Sun even with the planets on; a further click of the
        // planets button after closing shows it again.
        Do("switch Switch_proper");
        Assert.False(Shown("SUN"));
        Do("click btn_close");
        Do("click btn_planets");
        Assert.True(Shown("SUN"));
    }

    [Fact]
    public void A_place_from_the_city_list_or_the_scrollers_is_shown_and_kept()
    {
        Start();
        Do("click btn_setting");
        Do("select table_city 4");
        // City 4 sits at N 34, E 130, shown digit by digit with the higher place first.
        Assert.Equal(new[] { "dir_n", "digit3", "digit4", "dir_e", "digit1", "digit3", "digit0" },
            new[] { "lat_info", "lat_num2", "lat_num1", "long_info", "long_num3", "long_num2", "long_num1" }.Select(Sprite));
        Assert.Equal(353, Rotation("starfield"), 2);
        Do("click btn_close");

        Start();
        Do("click btn_setting");
        Assert.Equal(4, Get<ListCity>("table_city").SelectedIndex);
        // A typed latitude of 43 matches no city, so no row stays selected.
        Do("scroll DateScroller_Lat 43");
        Assert.Equal(-1, Get<ListCity>("table_city").SelectedIndex);
        Assert.Equal("digit4", Sprite("lat_num2"));
        Do("click btn_close");

        // After the restart the typed place is kept: 43 and 130 come back in the scrollers, whose
        // Year holds the degrees, and no city is chosen.
        Start();
        Assert.Equal("digit3", Sprite("lat_num1"));
        Assert.Equal(353, Rotation("starfield"), 2);
        Do("click btn_setting");
        Assert.Equal(43, Get<UIWidgets.DateScroller>("DateScroller_Lat").Date.Year);
        Assert.Equal(130, Get<UIWidgets.DateScroller>("DateScroller_Long").Date.Year);
        Assert.Equal(-1, Get<ListCity>("table_city").SelectedIndex);
    }

    [Fact]
    public void The_location_device_gives_the_longitude_while_it_is_switched_on()
    {
        Start();
        // The fix 136.6 shows as 137, and the city list is locked while the location device gives
        // the place.
        Do("gps 35.2 136.6");
        Do("click btn_setting");
        Do("switch Switch_location");
        Assert.Equal(new[] { "digit1", "digit3", "digit7" }, new[] { "long_num3", "long_num2", "long_num1" }.Select(Sprite));
        Assert.False(Get<CanvasGroup>("table_city").interactable);

        // Once switched off, the shown longitude stays put and later fixes are ignored; the saved
        // longitude is read back as a string from PlayerPrefs.
        Do("switch Switch_location");
        Assert.Equal("digit0", Sprite("long_num1"));
        Do("gps 35.2 130");
        Assert.Equal("digit0", Sprite("long_num1"));
        Assert.Equal("140", PlayerPrefs.GetString("plani_gio_long"));

        // A western fix shows as dir_w, and the switch is still on when the settings open again.
        Do("gps 40.7 -74");
        Do("switch Switch_location");
        Do("click btn_close");
        Do("click btn_setting");
        Assert.Equal("dir_w", Sprite("long_info"));
        Assert.True(Shown("Switch_location"));

        // saved on, and the device turned on after the start
        Input.location = new LocationService();
        Start();
        Do("gps 35 130");
        Assert.Equal(new[] { "dir_e", "digit1", "digit3", "digit0" }, new[] { "long_info", "long_num3", "long_num2", "long_num1" }.Select(Sprite));
    }

    [Fact]
    public void The_language_changes_everywhere_and_is_kept()
    {
        Start();
        Do("click btn_setting");
        // English adds an _E suffix to the sprite names checked here, gives the month sprite an
        // E_m prefix and changes the list heading's text.
        Do("click btn_en");
        Assert.EndsWith("_E", Sprite("yyyy"));
        Assert.Equal($"E_m{Clock.date_app.Month}", Sprite("disp_month"));
        Assert.Equal("dir_n_E", Sprite("lat_info"));
        Assert.Equal("plate_cover_n35_E", Sprite("plate_cover"));
        Assert.Equal("plate_main_star_130_E", Sprite("plate_main_star_130"));
        Assert.Equal("SUN_E", Sprite("SUN_img"));
        Assert.Equal("City", Get<UnityEngine.UI.Text>("Text_ListHead_CIty").text);
        Do("click btn_close");
        // Steps taken after closing still show the new date in English sprites.
        Do("click up_year");
        Do("click up_month");
        Assert.EndsWith("_E", Sprite("yyyy"));
        Assert.Equal($"E_m{Clock.date_app.Month}", Sprite("disp_month"));

        // The language is kept across a restart, down to the city names in the list.
        Start();
        Assert.EndsWith("_E", Sprite("yyyy"));
        Assert.Equal("SUN_E", Sprite("SUN_img"));
        Do("click btn_setting");
        Assert.Equal("Tokyo", Get<ListCity>("table_city").DataSource[0].Name);
        // Japanese removes the suffix again from every sprite checked.
        Do("click btn_ja");
        Assert.Equal("都市", Get<UnityEngine.UI.Text>("Text_ListHead_CIty").text);
        Assert.False(Sprite("yyyy").EndsWith("_E"));
        Assert.Equal("SUN", Sprite("SUN_img"));
        Assert.Equal("plate_cover_n35", Sprite("plate_cover"));
    }

    [Fact]
    public void Posters_open_close_link_and_follow_a_turn()
    {
        Start();
        Do("click btn_sitelink");
        Assert.Equal(1, Get<CanvasGroup>("poster_sitelink").alpha);
        // The last entry of Application.openedURLs is checked; closing hides both the poster and
        // its panel.
        Do("click btn_link");
        Assert.Contains("hayami.html", Application.openedURLs.Last());
        Do("click btn_close");
        Assert.False(Shown("poster_sitelink"));
        Assert.False(Shown("poster_panel"));

        Do("click btn_app");
        Assert.Equal(0.4f, Scale("poster_app"));
        // From 0.4, a pinch of 2 reaches 0.8 and a pinch of 0.1 is refused, so 0.8 stays; a
        // portrait screen then sets 0.3.
        Do("pinch poster_app 2");
        Do("pinch poster_app 0.1");
        Assert.Equal(0.8f, Scale("poster_app"), 3);
        Do("screen 1080 1920");
        Assert.Equal(0.3f, Scale("poster_app"));
        Do("click btn_close");

        Do("click btn_setting");
        // The settings panels sit at y 121 in portrait and move to x -124 in landscape.
        Assert.Equal(new Vector3(0, 121, 0), GameObject.Find("panels").transform.localPosition);
        Do("screen 1920 1080");
        Assert.Equal(new Vector3(-124, 0, 0), GameObject.Find("panels").transform.localPosition);
    }

    [Fact]
    public void The_phone_layout_drops_the_stepper_and_the_whole_panel_is_the_star()
    {
        // The phone layout hides the stepper, lowers the hour display to -120 and shrinks the
        // clock display to 0.215.
        Start(mobile: true);
        Assert.False(Shown("stepper"));
        Assert.Equal(-120, GameObject.Find("dispHN").transform.localPosition.y);
        Assert.Equal(0.215f, Scale("clockdisp"));

        // Clicks on different parts of the panel, dispYMD and bk, switch clock-following off and
        // back on.
        Do("click dispYMD");
        Assert.False(Plate.clock_flag);
        Do("click bk");
        Assert.True(Plate.clock_flag);

        // on a phone a turn of the plate does not scroll the time
        Do("rotate plate_main 30");
        // On a phone the turn leaves the offset at zero, and the hour display stays hidden.
        Assert.Equal(TimeSpan.Zero, Clock.diff_time);
        Assert.Equal(0, Get<CanvasGroup>("dispHN").alpha);
    }
}
