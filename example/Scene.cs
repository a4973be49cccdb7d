// The host's part: the planisphere's scene and prefabs, built as Unity's scene loader would build
// them, with the [SerializeField] fields set and the buttons, gestures and widgets wired to the
// handlers that the scene names. Sprites are blank placeholders that carry only their art's name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using UIWidgets;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scene tree by hand. make and ui create named objects under a parent, spriteChild and
/// digits add art, on and button wire EventTrigger callbacks, and serialize and serializeSprites
/// set private fields by reflection. Scripts reach these objects with GameObject.Find, so names
/// such as starplate, planets, clockdisp, plate_cover and btn_planets must match what they look up.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Holds one Sprite per art name, so fields and images given the same name share one instance,
    /// and describe and ClockReading read that name back.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();
    /// <summary>
    /// Names of the Sun, Moon and planet objects under planets. Each gets an _img child showing art
    /// of the same name.
    /// </summary>
    static readonly string[] bodies = { "SUN", "MOO", "MER", "VEN", "MAR", "JUP", "SAT" };
    /// <summary>
    /// The stepper's fields. Each field gets an up_ and a dw_ button, for example up_hour and
    /// dw_hour.
    /// </summary>
    static readonly string[] fields = { "year", "month", "day", "hour", "min" };

    /// <summary>A fresh start of the app, on a phone when MOBILE, with the screen it starts on.</summary>
    public static void Load(bool mobile)
    {
        // Platform and screen are set before the scene loads. SystemMaster's Awake copies
        // isMobilePlatform, and its chkRotation reads portrait for 1080x1920 and landscape for
        // 1920x1080.
        Application.isMobilePlatform = mobile;
        Screen.width = mobile ? 1080 : 1920;
        Screen.height = mobile ? 1920 : 1080;
        // This is a static field, so without this line a second Load would keep the value set
        // during the first.
        planets.proper_day = null;
        // Prefabs are registered first, so openPoster can load them by name once the scene runs.
        registerPrefabs();
        PlayerLoop.LoadScene(build);
    }

    static void build()
    {
        // SystemMaster and GioService share one object, since each finds the other with
        // GetComponent on its own object.
        GameObject system = make("SystemMaster", null, typeof(SystemMaster), typeof(GioService));
        SystemMaster systemMaster = system.GetComponent<SystemMaster>();
        GameObject canvas = ui("Canvas", null, typeof(CanvasScaler));
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);

        GameObject starplateObj = make("starplate", null, typeof(starplate));
        starplate starplate = starplateObj.GetComponent<starplate>();

        // the clock panel
        GameObject clockdisp = ui("clockdisp", canvas, typeof(clockmaster));
        // Fills clockmaster's serialized sprite fields from their field names.
        serializeSprites(clockdisp.GetComponent<clockmaster>());
        GameObject bk = ui("bk", clockdisp, typeof(Image));
        bk.GetComponent<RectTransform>().sizeDelta = new Vector2(750, 185);
        GameObject dispYMD = ui("dispYMD", clockdisp);
        dispYMD.GetComponent<RectTransform>().sizeDelta = new Vector2(1200, 120);
        // These names are the ones that Program's clockParts and ClockReading look up.
        digits(dispYMD, "yyyy yyy yy y disp_year mm m disp_month dd d disp_day");
        // dispHN's CanvasGroup lets the hour and minute row be faded or locked apart from the date
        // row.
        GameObject dispHN = ui("dispHN", clockdisp, typeof(CanvasGroup));
        dispHN.transform.localPosition = new Vector3(1300, 0, 0);
        digits(dispHN, "hh h disp_hour nn n disp_min");
        GameObject disp_star = ui("disp_star", clockdisp, typeof(Image), typeof(digit_star));
        digit_star star = disp_star.GetComponent<digit_star>();
        serializeSprites(star);
        disp_star.GetComponent<Image>().sprite = sprite("on");
        disp_star.transform.localPosition = new Vector3(-150, 0, 0);
        // Each panel part's click reaches star.onClick with that part. foreach gives each lambda
        // its own panelPart.
        foreach (GameObject panelPart in new[] { dispYMD, dispHN, bk, disp_star })
            on(panelPart, EventTriggerType.PointerClick, () => star.onClick(panelPart));
        // Enter and exit join the click on the same EventTrigger, since on reuses it.
        on(disp_star, EventTriggerType.PointerEnter, star.onEnter);
        on(disp_star, EventTriggerType.PointerExit, star.onExit);

        GameObject stepperObj = ui("stepper", clockdisp, typeof(digit_stepper));
        digit_stepper stepper = stepperObj.GetComponent<digit_stepper>();
        GameObject stepperUp = ui("stepper_up", stepperObj);
        GameObject stepperDw = ui("stepper_dw", stepperObj);
        foreach (string field in fields)
        {
            // field is captured per iteration, so "click up_month" calls stepUp("month").
            button("up_" + field, stepperUp, () => stepper.stepUp(field));
            button("dw_" + field, stepperDw, () => stepper.stepDown(field));
        }
        button("stepper_reset", stepperObj, stepper.stepReset);

        // the buttons beside the plate
        GameObject shuttle = ui("shuttle", canvas, typeof(shuttle_btns));
        foreach (string name in new[] { "btn_fast_L", "btn_fast_R", "btn_step_L", "btn_step_R" })
        {
            GameObject btn = ui(name, shuttle);
            // btn is captured per iteration. A press hands the button itself to down, and a
            // release calls up with no argument.
            on(btn, EventTriggerType.PointerDown, () => shuttle.GetComponent<shuttle_btns>().down(btn));
            on(btn, EventTriggerType.PointerUp, shuttle.GetComponent<shuttle_btns>().up);
        }
        // planets is made at the root here so the toggle can be wired to it, and it is moved under
        // the star field further down.
        GameObject planetsObj = make("planets", null, typeof(planets));
        ui("btn_planets", canvas, typeof(Toggle)).GetComponent<Toggle>().onValueChanged += planetsObj.GetComponent<planets>().stateAct;
        button("btn_zoomNightTime", canvas, starplate.zoomNightTime);
        button("btn_zoomNightSky", canvas, starplate.zoomNightSky);
        button("btn_zoomReset", canvas, starplate.zoomReset);
        foreach (string poster in new[] { "poster_setting", "poster_sitelink", "poster_app", "poster_use" })
            button("btn_" + poster.Substring(7), canvas, () => systemMaster.openPoster(poster));

        // the cover, with the place in digits
        GameObject cover = make("plate_cover", null, typeof(SpriteRenderer), typeof(TransformGesture), typeof(TapGesture), typeof(plate_cover));
        cover.GetComponent<SpriteRenderer>().sprite = sprite("plate_cover_n35");
        cover.transform.localScale = new Vector3(0.28f, 0.28f, 0);
        serializeSprites(cover.GetComponent<plate_cover>());
        // The cover starts at the default place, N35 E140: lat_num2 and lat_num1 read 3 and 5, and
        // long_num3 to long_num1 read 1, 4 and 0.
        spriteChild("lat_info", cover, "dir_n", -2.2f, 0.8f);
        spriteChild("lat_num2", cover, "digit3", -2.6f, 0.4f);
        spriteChild("lat_num1", cover, "digit5", -2.1f, 0.4f);
        spriteChild("long_info", cover, "dir_e", 1.2f, 0.8f);
        spriteChild("long_num3", cover, "digit1", 0.6f, 0.4f);
        spriteChild("long_num2", cover, "digit4", 1.1f, 0.4f);
        spriteChild("long_num1", cover, "digit0", 1.6f, 0.4f);
        spriteChild("lat_do", cover, "do", -1.7f, 0.45f);
        spriteChild("long_do", cover, "do", 2.1f, 0.45f);

        // the star plate under it, with the Sun, the Moon and the planets on the star field
        GameObject plate = make("plate_main", null, typeof(PinnedTransformGesture), typeof(plate_main));
        plate.transform.localScale = new Vector3(0.28f, 0.28f, 0);
        spriteChild("plate_main_star_130", plate, "plate_main_star_130", 0, 0);
        spriteChild("plate_main_scale", plate, "plate_main_scale", 0, 0);
        GameObject starfield = spriteChild("starfield", plate, "starfield", 0, 0);
        // Reparented so that the Sun, Moon and planet objects sit under the star field.
        planetsObj.transform.parent = starfield.transform;
        foreach (string body in bodies)
            spriteChild(body + "_img", make(body, planetsObj), body, 0, 0);
        spriteChild("spr_markerTime", null, "markerTime", 0, 0);
        spriteChild("spr_markerDate", null, "markerDate", 0, 0);
    }

    static void registerPrefabs()
    {
        // Each prefab is a factory that builds a new tree on each call. openPoster instantiates
        // poster_panel and then the poster it was asked for.
        Resources.AddPrefab("poster_panel", () =>
        {
            GameObject panel = poster("poster_panel", typeof(poster_close));
            button("btn_close", panel, panel.GetComponent<poster_close>().closeBtnDw);
            return panel;
        });
        Resources.AddPrefab("poster_sitelink", () =>
        {
            GameObject sitelink = poster("poster_sitelink", typeof(poster_sitelink));
            button("btn_link", sitelink, sitelink.GetComponent<poster_sitelink>().linkBtnDw);
            return sitelink;
        });
        Resources.AddPrefab("poster_setting", settingPoster);
        // name is captured per iteration, so each factory builds its own poster. These posters
        // take drags and pinches through their TransformGesture.
        foreach (string name in new[] { "poster_app", "poster_use" })
            Resources.AddPrefab(name, () =>
            {
                GameObject image = make(name, null, typeof(SpriteRenderer), typeof(TransformGesture), typeof(poster_image));
                image.GetComponent<SpriteRenderer>().sprite = sprite(name);
                image.transform.localScale = new Vector3(0.3f, 0.3f, 0);
                return image;
            });
    }

    static GameObject settingPoster()
    {
        GameObject setting = poster("poster_setting", typeof(poster_setting));
        poster_setting handler = setting.GetComponent<poster_setting>();
        // the prefab is laid out for a portrait screen
        GameObject panels = ui("panels", setting);
        panels.transform.localPosition = new Vector3(0, 121, 0);
        // describe prints these labels only once they hold text.
        foreach (string label in new[] { "Text_Switch_proper", "Text_ti_LatLong", "Text_Switch_locate", "Text_Switch_locate_note",
            "Text_Scroller_LatLong", "Text_Scroller_Lat", "Text_Scroller_Long", "Text_ListHead_CIty", "Text_ListHead_Lat", "Text_ListHead_Long" })
            ui(label, panels, typeof(Text));
        // table_city carries the CanvasGroup that can lock the list and the ListCity component
        // that the select command reaches.
        GameObject tableCity = ui("table_city", panels, typeof(CanvasGroup), typeof(ListCity));
        ListCity list = tableCity.GetComponent<ListCity>();
        Switch switchProper = ui("Switch_proper", panels, typeof(Switch), typeof(CanvasGroup)).GetComponent<Switch>();
        // The new values of the switches and scrollers are dropped, because the handler's methods
        // take no argument.
        switchProper.OnValueChanged += isOn => handler.changeSwitchProper();
        Switch switchLocation = ui("Switch_location", panels, typeof(Switch), typeof(CanvasGroup)).GetComponent<Switch>();
        switchLocation.OnValueChanged += isOn => handler.changeSwitchLocate();
        // Latitude scrolls through years 1 to 90 and longitude through 1 to 180, standing for
        // degrees.
        DateScroller scrollerLat = scroller("DateScroller_Lat", panels, 90);
        scrollerLat.OnDateChanged += date => handler.changeDateScroller_Lat();
        DateScroller scrollerLong = scroller("DateScroller_Long", panels, 180);
        scrollerLong.OnDateChanged += date => handler.changeDateScroller_Long();
        ui("QR", setting, typeof(CanvasGroup)).transform.localPosition = new Vector3(120, -229, 0);
        GameObject langage = ui("langage", setting);
        langage.transform.localPosition = new Vector3(-160, -193, 0);
        ui("Text_lang", langage, typeof(Text));
        foreach (string lang in new[] { "ja", "en" })
            button("btn_" + lang, langage, () => handler.langBtnDw(lang));
        ui("Text_version", setting, typeof(Text));

        // The handler's private fields are set by name to the objects just built.
        serialize(handler, "table_city", tableCity);
        serialize(handler, "ListCityTable", list);
        serialize(handler, "Switch_proper", switchProper);
        serialize(handler, "Switch_location", switchLocation);
        serialize(handler, "DateScroller_Lat", scrollerLat);
        serialize(handler, "DateScroller_Long", scrollerLong);
        return setting;
    }

    /// <summary>A scroller of degrees in its dates' years, 1 to MAX.</summary>
    static DateScroller scroller(string name, GameObject parent, int max)
    {
        DateScroller dates = ui(name, parent, typeof(DateScroller), typeof(CanvasGroup)).GetComponent<DateScroller>();
        // Year 1 is DateTime's lowest year, so the range starts at 1 and not at 0.
        dates.DateMin = new DateTime(1, 1, 1);
        dates.DateMax = new DateTime(max, 1, 1);
        return dates;
    }

    /// <summary>A poster's root: scaled to the Canvas in Awake, hidden until then.</summary>
    static GameObject poster(string name, Type script)
    {
        GameObject root = ui(name, null, typeof(CanvasScaler), typeof(CanvasGroup), script);
        // describe lists the root as "alpha 0" until its script changes the alpha.
        root.GetComponent<CanvasGroup>().alpha = 0;
        return root;
    }

    static GameObject make(string name, GameObject parent, params Type[] components)
    {
        GameObject obj = new GameObject(name, components);
        // A null parent leaves the object at the scene root.
        obj.transform.parent = parent?.transform;
        return obj;
    }

    /// <summary>
    /// RectTransform goes first in the list, ahead of the object's other components.
    /// </summary>
    static GameObject ui(string name, GameObject parent, params Type[] components) =>
        make(name, parent, components.Prepend(typeof(RectTransform)).ToArray());

    static GameObject spriteChild(string name, GameObject parent, string art, float x, float y)
    {
        GameObject obj = make(name, parent, typeof(SpriteRenderer));
        obj.GetComponent<SpriteRenderer>().sprite = sprite(art);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    /// <summary>The clock's digit images in a row; each starts blank.</summary>
    static void digits(GameObject parent, string names)
    {
        float x = 0;
        foreach (string name in names.Split(' '))
        {
            GameObject digit = ui(name, parent, typeof(Image));
            // disp_ labels show their own art, and digit slots start as digitn, which ClockReading
            // reads as blank.
            digit.GetComponent<Image>().sprite = sprite(name.StartsWith("disp_") ? name : "digitn");
            digit.transform.localPosition = new Vector3(x, 0, 0);
            // Slots sit 105 apart, so in the date row y is at 315 and disp_year at 420.
            x += 105;
        }
    }

    static Sprite sprite(string art)
    {
        // A new placeholder is made only on the first request for a name, and later requests
        // return that same one.
        if (!sprites.TryGetValue(art, out Sprite found))
            sprites[art] = found = new Sprite(art);
        return found;
    }

    /// <summary>
    /// Every [SerializeField] sprite gets the placeholder that its field names: sp_7 is digit7,
    /// sp_7_E digit7_E, sp_n digitn, sp_dir_n dir_n, sp_E_m1 E_m1.
    /// </summary>
    static void serializeSprites(Component component)
    {
        // Takes only private instance fields of type Sprite marked [SerializeField]. GetFields
        // does not return private fields that base classes declare.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
            .Where(f => f.FieldType == typeof(Sprite) && f.IsDefined(typeof(SerializeField))))
        {
            // Substring(3) drops the three-character prefix. The pattern takes a single digit or n
            // with an optional _E, and only those names gain "digit".
            string art = field.Name.Substring(3);
            field.SetValue(component, sprite(Regex.IsMatch(art, "^[0-9n](_E)?$") ? "digit" + art : art));
        }
    }

    /// <summary>
    /// A field name that the type does not declare makes GetField return null, and SetValue then
    /// throws.
    /// </summary>
    static void serialize(Component component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    /// <summary>
    /// An object gets one EventTrigger, added on first use and reused after that, so several events
    /// on one object share it.
    /// </summary>
    static void on(GameObject obj, EventTriggerType eventID, Action callback) =>
        (obj.GetComponent<EventTrigger>() ?? obj.AddComponent<EventTrigger>()).Add(eventID, callback);

    static GameObject button(string name, GameObject parent, Action click)
    {
        // A bare UI object whose click runs CLICK, which describe shows as "button".
        GameObject btn = ui(name, parent);
        on(btn, EventTriggerType.PointerClick, click);
        return btn;
    }
}
