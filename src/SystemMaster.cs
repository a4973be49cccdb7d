using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds what the whole app shares (platform, language, saved prefs, screen orientation) and hands
/// the menu's and the settings poster's choices on to the plate, the clock and the planets.
/// </summary>
public class SystemMaster : MonoBehaviour {

	GioService GioService;
	starplate starplate;
	planets planets;
	clockmaster clockmaster;
	plate_cover plate_cover;
	Toggle btn_planets;

	public static bool isMobile;
	public static string appLang = "ja";
	public static Dictionary<string, string> prefsArgs;
	/// <summary>
	/// How far the cover may drift from the centre at its default scale, from the screen's size.
	/// </summary>
	public static Vector2 screenLimitRateSize;
	public static string deviceRotation_str = "portlate";

	int screen_w, screen_h;

	/// <summary>
	/// Each of these that is open answers changeLotatePos when the orientation changes.
	/// </summary>
	static readonly string[] posterNames = { "poster_panel", "poster_setting", "poster_sitelink", "poster_app", "poster_use" };

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	void Awake() {
		isMobile = Application.isMobilePlatform;

		// The saved prefs, with the defaults of a first start: Tokyo, location off, planets on.
		prefsArgs = new Dictionary<string, string>();
		loadPrefs("plani_gio_lat", "35");
		loadPrefs("plani_gio_long", "140");
		loadPrefs("plani_gio_area", "tokyo");
		loadPrefs("plani_gio_state", "off");
		loadPrefs("plani_planet_state", "on");
		loadPrefs("plani_lang", "ja");
		appLang = prefsArgs["plani_lang"];

		chkRotation();

		this.GioService = GetComponent<GioService>();
		this.starplate = GameObject.Find("starplate").GetComponent<starplate>();
		this.planets = GameObject.Find("planets").GetComponent<planets>();
		this.clockmaster = GameObject.Find("clockdisp").GetComponent<clockmaster>();
		this.plate_cover = GameObject.Find("plate_cover").GetComponent<plate_cover>();
		this.btn_planets = GameObject.Find("btn_planets").GetComponent<Toggle>();
	}

	void loadPrefs(string KEY, string DEFVALUE) {
		prefsArgs[KEY] = PlayerPrefs.GetString(KEY, DEFVALUE);
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	void Start() {
		if(prefsArgs["plani_gio_state"] == "on"){
			GioService.startService();
		}
		// The saved place is shown on the cover and turns the star field.
		starplate.upDateLocate(int.Parse(prefsArgs["plani_gio_lat"]), int.Parse(prefsArgs["plani_gio_long"]));
		btn_planets.isOn = prefsArgs["plani_planet_state"] != "off";
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	void Update() {
		// A turn of the device moves the limits, then the cover and the open posters follow.
		if(Screen.width != screen_w || Screen.height != screen_h){
			chkRotation();
			plate_cover.chkPlatePos();
			foreach(string posterName in posterNames){
				GameObject poster = GameObject.Find(posterName);
				if(poster){ poster.SendMessage("changeLotatePos", deviceRotation_str); }
			}
		}
	}

	void chkRotation() {
		screen_w = Screen.width;
		screen_h = Screen.height;
		deviceRotation_str = (screen_w > screen_h) ? "landscape" : "portlate";
		// 1.5 along the screen's short side and in proportion along the long one, so the two zoom
		// positions stay inside the limits at the zoom scale.
		float shortSide = Math.Min(screen_w, screen_h);
		screenLimitRateSize = new Vector2(1.5f * screen_w / shortSide, 1.5f * screen_h / shortSide);
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	public static void logScroll(string STR) {
		Debug.Log(STR);
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	public void prefsChange(string KEY, string VALUE, bool SAVEFLAG) {
		prefsArgs[KEY] = VALUE;
		PlayerPrefs.SetString(KEY, VALUE);
		if(SAVEFLAG){ PlayerPrefs.Save(); }
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	public void changeProper(string STATE) {
		planets.stateAct(STATE == "on");
		btn_planets.isOn = planets.visible_flag;
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	public void changeArea(string AREA, int LAT, int LONG) {
		prefsChange("plani_gio_area", AREA, false);
		saveLocate(LAT, LONG);
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	public void changeGioService(string STATE, int LAT, int LONG) {
		prefsChange("plani_gio_state", STATE, false);
		if(STATE == "on"){ GioService.startService(); }
		else             { GioService.stopService(); }
		saveLocate(LAT, LONG);
	}

	void saveLocate(int LAT, int LONG) {
		prefsChange("plani_gio_lat", LAT.ToString(), false);
		prefsChange("plani_gio_long", LONG.ToString(), true);
		starplate.upDateLocate(LAT, LONG);
	}

	//■■■■言語変更■■■■
	public void changeLang(string LANGSTR) {
		appLang = LANGSTR;
		prefsChange("plani_lang", LANGSTR, true);
		clockmaster.changeLangageStyle(LANGSTR);
		starplate.changeLangageStyle(LANGSTR);
		GameObject poster = GameObject.Find("poster_setting");
		if(poster){ poster.GetComponent<poster_setting>().changeLangageStyle(LANGSTR); }
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	public void openPoster(string POSTERNAME) {
		// The panel covers the screen while a poster is open, so no second one is asked for.
		if(GameObject.Find("poster_panel")){ return; }
		GameObject panel = Instantiate(Resources.Load<GameObject>("poster_panel"));
		panel.name = "poster_panel";
		GameObject poster = Instantiate(Resources.Load<GameObject>(POSTERNAME));
		poster.name = POSTERNAME;
	}
}
