/*
 * Drives a sprite-based date and time readout that can run at an offset from the device clock.
 * Awake gathers the digit images, records two layouts and a sprite lookup, then draws the starting
 * time. Update polls DateTime.Now each frame; when a minute or larger unit rolls over, or the app
 * resumes, it re-applies the stored offset and sends the shifted time to starplate and the
 * display. flucTime and rollTime change that offset from outside, and changeLangageStyle switches
 * between the Japanese and English layouts. changeDisp redraws only the fields whose cached app_*
 * value differs, so those fields must track what is on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class clockmaster : MonoBehaviour {

	starplate starplate;
	planets planets;

	/// <summary>
	/// date_current is the last sampled device time and date_app is the shown time. Only diff_time,
	/// their difference, carries over between frames, because Update rebuilds date_app from it.
	/// </summary>
	public	DateTime	date_current;
	public DateTime		date_app;
	public TimeSpan		diff_time;

	/// <summary>
	/// These hold the last year, month, day, hour and minute drawn by changeDisp, and a field is
	/// redrawn only when its new value differs. rollTime also reads the year, month and day to keep
	/// scrolling within one day.
	/// </summary>
	public int app_year;
	public int app_month;
	public int app_day;
	public int app_hour;
	public int app_min;

//-------------------------

	Dictionary<string, Sprite> dic_numImg;
	/// <summary>
	/// Digit sprites for the Japanese style; sp_n is the blank used for unused leading places in
	/// both styles, and the _E set below is the English style.
	/// </summary>
	[SerializeField] Sprite sp_n;
	[SerializeField] Sprite sp_0;
	[SerializeField] Sprite sp_1;
	[SerializeField] Sprite sp_2;
	[SerializeField] Sprite sp_3;
	[SerializeField] Sprite sp_4;
	[SerializeField] Sprite sp_5;
	[SerializeField] Sprite sp_6;
	[SerializeField] Sprite sp_7;
	[SerializeField] Sprite sp_8;
	[SerializeField] Sprite sp_9;
	[SerializeField] Sprite sp_0_E;
	[SerializeField] Sprite sp_1_E;
	[SerializeField] Sprite sp_2_E;
	[SerializeField] Sprite sp_3_E;
	[SerializeField] Sprite sp_4_E;
	[SerializeField] Sprite sp_5_E;
	[SerializeField] Sprite sp_6_E;
	[SerializeField] Sprite sp_7_E;
	[SerializeField] Sprite sp_8_E;
	[SerializeField] Sprite sp_9_E;

	[SerializeField] Sprite sp_disp_month;
	[SerializeField] Sprite sp_disp_day;
	[SerializeField] Sprite sp_disp_hour;

	/// <summary>
	/// One whole-word month sprite per month for the English style, looked up as E_m1 to E_m12.
	/// </summary>
	[SerializeField] Sprite sp_E_m1;
	[SerializeField] Sprite sp_E_m2;
	[SerializeField] Sprite sp_E_m3;
	[SerializeField] Sprite sp_E_m4;
	[SerializeField] Sprite sp_E_m5;
	[SerializeField] Sprite sp_E_m6;
	[SerializeField] Sprite sp_E_m7;
	[SerializeField] Sprite sp_E_m8;
	[SerializeField] Sprite sp_E_m9;
	[SerializeField] Sprite sp_E_m10;
	[SerializeField] Sprite sp_E_m11;
	[SerializeField] Sprite sp_E_m12;

	/// <summary>
	/// In English the day and hour labels become a comma and a colon.
	/// </summary>
	[SerializeField] Sprite sp_E_colon;
	[SerializeField] Sprite sp_E_conma;

//-------------------------
	private GameObject yyyy;
	/// <summary>
	/// Digit slots run from the thousands of the year down to the units of the minute; each pair
	/// such as hh and h holds tens and units.
	/// </summary>
	private GameObject yyy;
	private GameObject yy;
	private GameObject y;
	private GameObject mm;
	private GameObject m;
	private GameObject dd;
	private GameObject d;
	private GameObject hh;
	private GameObject h;
	private GameObject nn;
	private GameObject n;
	/// <summary>
	/// Label images between the fields; in English disp_month shows the month word, and disp_year
	/// and disp_min are hidden.
	/// </summary>
	private GameObject disp_year;
	private GameObject disp_month;
	private GameObject disp_day;
	private GameObject disp_hour;
	private GameObject disp_min;
	/// <summary>
	/// Slot positions keyed by slot name for the Japanese layout, and by slot name plus _E for the
	/// English layout.
	/// </summary>
	private Dictionary<string, Vector3> dispPos_dic;

	private Image img_yyyy;
	private Image img_yyy;
	private Image img_yy;
	private Image img_y;
	private Image img_mm;
	private Image img_m;
	private Image img_dd;
	private Image img_d;
	private Image img_hh;
	private Image img_h;
	private Image img_nn;
	private Image img_n;
	private Image img_disp_year;
	private Image img_disp_month;
	private Image img_disp_day;
	private Image img_disp_hour;
	private Image img_disp_min;

	//-------------------------
	void Awake () {
		
		// GameObject.Find looks objects up by scene name and returns null when none matches, so
		// these names must exist in the scene.
		starplate = GameObject.Find("starplate").GetComponent<starplate>();
		planets = GameObject.Find("planets").GetComponent<planets>();

		this.yyyy = GameObject.Find("yyyy");
		this.yyy = GameObject.Find("yyy");
		this.yy = GameObject.Find("yy");
		this.y = GameObject.Find("y");
		this.mm = GameObject.Find("mm");
		this.m = GameObject.Find("m");
		this.dd = GameObject.Find("dd");
		this.d = GameObject.Find("d");
		this.hh = GameObject.Find("hh");
		this.h = GameObject.Find("h");
		this.nn = GameObject.Find("nn");
		this.n = GameObject.Find("n");
		this.disp_year = GameObject.Find("disp_year");
		this.disp_month = GameObject.Find("disp_month");
		this.disp_day = GameObject.Find("disp_day");
		this.disp_hour = GameObject.Find("disp_hour");
		this.disp_min = GameObject.Find("disp_min");

//-------------------------
		dispPos_dic = new Dictionary<string, Vector3>();
		// The Japanese layout is the position each slot has in the scene when Awake runs, copied
		// here so it can be restored after switching to English. mm and m get no entry because
		// English hides them instead of moving them.
		dispPos_dic.Add("yyyy" , new Vector3(yyyy.transform.localPosition.x, yyyy.transform.localPosition.y, yyyy.transform.localPosition.z));
		dispPos_dic.Add("yyy" , new Vector3(yyy.transform.localPosition.x, yyy.transform.localPosition.y, yyy.transform.localPosition.z));
		dispPos_dic.Add("yy" , new Vector3(yy.transform.localPosition.x, yy.transform.localPosition.y, yy.transform.localPosition.z));
		dispPos_dic.Add("y" , new Vector3(y.transform.localPosition.x, y.transform.localPosition.y, y.transform.localPosition.z));
		dispPos_dic.Add("dd" , new Vector3(dd.transform.localPosition.x, dd.transform.localPosition.y, dd.transform.localPosition.z));
		dispPos_dic.Add("d" , new Vector3(d.transform.localPosition.x, d.transform.localPosition.y, d.transform.localPosition.z));
		dispPos_dic.Add("hh" , new Vector3(hh.transform.localPosition.x, hh.transform.localPosition.y, hh.transform.localPosition.z));
		dispPos_dic.Add("h" , new Vector3(h.transform.localPosition.x, h.transform.localPosition.y, h.transform.localPosition.z));
		dispPos_dic.Add("nn" , new Vector3(nn.transform.localPosition.x, nn.transform.localPosition.y, nn.transform.localPosition.z));
		dispPos_dic.Add("n" , new Vector3(n.transform.localPosition.x, n.transform.localPosition.y, n.transform.localPosition.z));

		dispPos_dic.Add("disp_month" , new Vector3(disp_month.transform.localPosition.x, disp_month.transform.localPosition.y, disp_month.transform.localPosition.z));
		dispPos_dic.Add("disp_day" , new Vector3(disp_day.transform.localPosition.x, disp_day.transform.localPosition.y, disp_day.transform.localPosition.z));
		dispPos_dic.Add("disp_hour" , new Vector3(disp_hour.transform.localPosition.x, disp_hour.transform.localPosition.y, disp_hour.transform.localPosition.z));

		// English positions are fixed x values, with y and z at zero.
		dispPos_dic.Add("yyyy"+"_E" , new Vector3(880, 0, 0));
		dispPos_dic.Add("yyy"+"_E" , new Vector3(960, 0, 0));
		dispPos_dic.Add("yy"+"_E" , new Vector3(1040, 0, 0));
		dispPos_dic.Add("y"+"_E" , new Vector3(1120, 0, 0));
		dispPos_dic.Add("dd"+"_E" , new Vector3(650, 0, 0));
		dispPos_dic.Add("d"+"_E" , new Vector3(730, 0, 0));
		dispPos_dic.Add("hh"+"_E" , new Vector3(296, 0, 0));
		dispPos_dic.Add("h"+"_E" , new Vector3(376, 0, 0));
		dispPos_dic.Add("nn"+"_E" , new Vector3(504, 0, 0));
		dispPos_dic.Add("n"+"_E" , new Vector3(584, 0, 0));
		dispPos_dic.Add("disp_month"+"_E" , new Vector3(335, 0, 0));
		dispPos_dic.Add("disp_day"+"_E" , new Vector3(810, 0, 0));
		dispPos_dic.Add("disp_hour"+"_E" , new Vector3(465, 0, 0));

//-------------------------

		img_yyyy = yyyy.GetComponent<Image>();
		img_yyy = yyy.GetComponent<Image>();
		img_yy = yy.GetComponent<Image>();
		img_y = y.GetComponent<Image>();
		img_mm = mm.GetComponent<Image>();
		img_m = m.GetComponent<Image>();
		img_dd = dd.GetComponent<Image>();
		img_d = d.GetComponent<Image>();
		img_hh = hh.GetComponent<Image>();
		img_h = h.GetComponent<Image>();
		img_nn = nn.GetComponent<Image>();
		img_n = n.GetComponent<Image>();
		img_disp_year = disp_year.GetComponent<Image>();
		img_disp_month = disp_month.GetComponent<Image>();
		img_disp_day = disp_day.GetComponent<Image>();
		img_disp_hour = disp_hour.GetComponent<Image>();
		img_disp_min = disp_min.GetComponent<Image>();

//-------------------------

		dic_numImg = new Dictionary<string, Sprite>();

		// Keys are a single digit character, optionally followed by _E, so changeDisp can look up
		// a sprite directly from a character of ToString(). n and n_E map to the same blank
		// sprite, which lets changeLangageStyle convert a blank slot in either direction.
		dic_numImg.Add("n" , sp_n);
		dic_numImg.Add("0" , sp_0);
		dic_numImg.Add("1" , sp_1);
		dic_numImg.Add("2" , sp_2);
		dic_numImg.Add("3" , sp_3);
		dic_numImg.Add("4" , sp_4);
		dic_numImg.Add("5" , sp_5);
		dic_numImg.Add("6" , sp_6);
		dic_numImg.Add("7" , sp_7);
		dic_numImg.Add("8" , sp_8);
		dic_numImg.Add("9" , sp_9);

		dic_numImg.Add("month" , sp_disp_month);
		dic_numImg.Add("day" , sp_disp_day);
		dic_numImg.Add("hour" , sp_disp_hour);

		dic_numImg.Add("n_E" , sp_n);
		dic_numImg.Add("0_E" , sp_0_E);
		dic_numImg.Add("1_E" , sp_1_E);
		dic_numImg.Add("2_E" , sp_2_E);
		dic_numImg.Add("3_E" , sp_3_E);
		dic_numImg.Add("4_E" , sp_4_E);
		dic_numImg.Add("5_E" , sp_5_E);
		dic_numImg.Add("6_E" , sp_6_E);
		dic_numImg.Add("7_E" , sp_7_E);
		dic_numImg.Add("8_E" , sp_8_E);
		dic_numImg.Add("9_E" , sp_9_E);

		dic_numImg.Add("day_E" , sp_E_conma);
		dic_numImg.Add("hour_E" , sp_E_colon);
		dic_numImg.Add("E_m1" , sp_E_m1);
		dic_numImg.Add("E_m2" , sp_E_m2);
		dic_numImg.Add("E_m3" , sp_E_m3);
		dic_numImg.Add("E_m4" , sp_E_m4);
		dic_numImg.Add("E_m5" , sp_E_m5);
		dic_numImg.Add("E_m6" , sp_E_m6);
		dic_numImg.Add("E_m7" , sp_E_m7);
		dic_numImg.Add("E_m8" , sp_E_m8);
		dic_numImg.Add("E_m9" , sp_E_m9);
		dic_numImg.Add("E_m10" , sp_E_m10);
		dic_numImg.Add("E_m11" , sp_E_m11);
		dic_numImg.Add("E_m12" , sp_E_m12);

		// The offset starts at zero, so the panel opens on real time. The cached hour and minute
		// start at -1, which no time has, so the first changeDisp draws every field, 0:00 included.
		app_hour = -1;
		app_min = -1;
		date_current = DateTime.Now;
		date_app = date_current;
		diff_time = date_app - date_current;

		SystemMaster.logScroll("▼start clock");
		// The time is drawn here in Awake so the panel shows something before the first Update;
		// Start may then restyle it for English.
		changeDisp(date_app);
	}
	
	//-------------------------
	void Start () {
		// On mobile the stepper is removed. dispYMD and disp_star are set to y 0, and dispHN is
		// placed one dispYMD height below them. The frame is then resized and the whole clock is
		// scaled to 0.215.
		if(SystemMaster.isMobile == true){
			GameObject.Find("stepper").SetActive(false);

			RectTransform _rectT_disp_YMD = gameObject.transform.Find("dispYMD").gameObject.GetComponent<RectTransform>();
			_rectT_disp_YMD.localPosition = new Vector3(_rectT_disp_YMD.localPosition.x, 0, _rectT_disp_YMD.localPosition.z);

			RectTransform _rectT_disp_HN = gameObject.transform.Find("disp_star").gameObject.GetComponent<RectTransform>();
			_rectT_disp_HN.localPosition = new Vector3(_rectT_disp_HN.localPosition.x, 0, _rectT_disp_HN.localPosition.z);

			RectTransform _rectT_dispHN = gameObject.transform.Find("dispHN").gameObject.GetComponent<RectTransform>();
			_rectT_dispHN.localPosition = new Vector3(_rectT_dispHN.localPosition.x, -_rectT_disp_YMD.sizeDelta.y, _rectT_dispHN.localPosition.z);


			RectTransform _rectT_frame = gameObject.transform.Find("bk").gameObject.GetComponent<RectTransform>();
			_rectT_frame.anchoredPosition = new Vector2(0, 55);
			_rectT_frame.sizeDelta = new Vector2(750, 185);

			RectTransform _rectT_clock = gameObject.GetComponent<RectTransform>();
			_rectT_clock.localScale = new Vector2(0.215f, 0.215f);
		}


		// Only English is applied here; for any other language the slots keep the positions and
		// sizes they have in the scene.
		if(SystemMaster.appLang == "en"){
			changeLangageStyle("en");
		}
	}	
	
	//-------------------------
	void Update () {

		// The time is sampled once so the comparisons and the new date_current use the same
		// instant.
		DateTime _dTemp = DateTime.Now;
		bool _refleshFlag = false;

		// The chain stops at the first unit that differs, but every unit sets the same flag, so
		// the order affects only which message is logged. Seconds are ignored, so Update redraws
		// at most once per device minute unless a resume forces a redraw.
		if(date_current.Minute != _dTemp.Minute){
			SystemMaster.logScroll("▼passedMin");
			_refleshFlag = true;
		}else if(date_current.Hour != _dTemp.Hour){
			SystemMaster.logScroll("▼passedHour");
			_refleshFlag = true;
		}else if(date_current.Day != _dTemp.Day){
			SystemMaster.logScroll("▼passedDay");
			_refleshFlag = true;
		}else if(date_current.Month != _dTemp.Month){
			SystemMaster.logScroll("▼passedMonth");
			_refleshFlag = true;
		}else if(date_current.Year != _dTemp.Year){
			SystemMaster.logScroll("▼passedYear");
			_refleshFlag = true;
		}

		// A resume forces one refresh even if the clock shows the same minute as before the pause,
		// then returns to the idle state.
		if(clockActivate == "resume"){
			SystemMaster.logScroll("▼resume");
			clockActivate = "adle";
			_refleshFlag = true;
		}

		date_current = _dTemp;
		// Re-applying the stored offset keeps the shown time moving in step with the device clock;
		// with a zero offset the shown time is plain real time.
		date_app = date_current + diff_time;

		// On desktop the plate always follows, but the digits redraw only while
		// starplate.clock_flag is set; on mobile both update.
		if(SystemMaster.isMobile == false){
			if(_refleshFlag == true){
				starplate.clockChangePlate(date_app);
				if(starplate.clock_flag == true){
					changeDisp(date_app);
				}
			}
		}else{
			if(_refleshFlag == true){
				starplate.clockChangePlate(date_app);
				changeDisp(date_app);
			}
		}
	}

	//-------------------------
	string clockActivate = "adle";

	/// <summary>
	/// clockActivate moves to resume only if a pause was seen first, so an unpause without a prior
	/// pause forces nothing; Update then consumes the resume state.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus == true) {
			SystemMaster.logScroll("\n[clock ResignActive or onPause]\n");
			clockActivate =  "pause";
		}else{
			SystemMaster.logScroll("\n[clock DidBecomeActive or onResume]\n");
			if(clockActivate == "pause"){
				clockActivate =  "resume";
			}
		}
	}
	
	//-------------------------
	public DateTime flucTime(string TRG,int VAL){
		// Shifts the shown time by VAL units of TRG and returns the result. reset and clock both
		// bring it back to the device time, and an unknown TRG changes nothing but still redraws.
		// AddMonths and AddYears keep the day within the target month, so Jan 31 plus one month
		// gives the last day of February. Results outside DateTime's range throw.
		switch(TRG){
			case "year":
				date_app = date_app.AddYears(VAL);
				break;
			case "month":
				date_app = date_app.AddMonths(VAL);
				break;
			case "day":
				date_app = date_app.AddDays(VAL);
				break;
			case "hour":
				date_app = date_app.AddHours(VAL);
				break;
			case "min":
				date_app = date_app.AddMinutes(VAL);
				break;
			case "reset":
				date_app = date_current;
				break;
			case "clock":
				date_app = date_current;
				break;			
		}

		// Storing the new difference is what makes the change last. With date_current at 10:00 and
		// hour +2, diff_time becomes 2 h, and every later Update shows device time plus 2 h. The
		// next line rebuilds the same value from that difference.
		diff_time = date_app - date_current;
		date_app = date_current + diff_time;
		changeDisp(date_app);	

		return date_app;
	}

	//-------------------------
	public void rollTime(float VALUE){
		// Scrolls by a possibly fractional number of minutes but keeps the date fixed. If the
		// result leaves the day last drawn, the cached year, month and day are restored with the
		// new hour, minute and second. For example, 23:50 plus 20 minutes would be 00:10 the next
		// day, and becomes 00:10 on the same day.
		date_app = date_app.AddMinutes(VALUE);
		if(date_app.Day != app_day){
			date_app = new DateTime(app_year,app_month,app_day,date_app.Hour,date_app.Minute,date_app.Second);
		}
		diff_time = date_app - date_current;
		date_app = date_current + diff_time;
		changeDisp(date_app);

		// Unlike flucTime, this also moves the planets to the new time.
		planets.properPosition(date_app);
	}

	//-------------------------
	void changeDisp(DateTime DATE){

		// _E selects the English sprite keys; an empty suffix keeps the Japanese ones.
		string _ST_langLow = "";
		if(SystemMaster.appLang == "en"){
			_ST_langLow = "_E";
		}


		// Each field is compared with its cached value first, so a call with an unchanged time
		// draws nothing.
		if(app_year != DATE.Year){
			app_year = DATE.Year;
			string _ST_year = app_year.ToString();
			// Unused leading places get the blank sprite, so the year 987 shows as blank, 9, 8, 7.
			if(_ST_year.Length == 4){
				img_yyyy.sprite = dic_numImg[_ST_year.Substring(0,1)+_ST_langLow];
				img_yyy.sprite = dic_numImg[_ST_year.Substring(1,1)+_ST_langLow];
				img_yy.sprite = dic_numImg[_ST_year.Substring(2,1)+_ST_langLow];
				img_y.sprite = dic_numImg[_ST_year.Substring(3,1)+_ST_langLow];
			}else if (_ST_year.Length == 3){
				img_yyyy.sprite = sp_n;
				img_yyy.sprite = dic_numImg[_ST_year.Substring(0,1)+_ST_langLow];
				img_yy.sprite = dic_numImg[_ST_year.Substring(1,1)+_ST_langLow];
				img_y.sprite = dic_numImg[_ST_year.Substring(2,1)+_ST_langLow];
			}else if (_ST_year.Length == 2){
				img_yyyy.sprite = sp_n;
				img_yyy.sprite = sp_n;
				img_yy.sprite = dic_numImg[_ST_year.Substring(0,1)+_ST_langLow];
				img_y.sprite = dic_numImg[_ST_year.Substring(1,1)+_ST_langLow];
			}else if (_ST_year.Length == 1){
				img_yyyy.sprite = sp_n;
				img_yyy.sprite = sp_n;
				img_yy.sprite = sp_n;
				img_y.sprite = dic_numImg[_ST_year.Substring(0,1)+_ST_langLow];
			}
		}

		if(app_month != DATE.Month){
			app_month = DATE.Month;
			// In English the month is a single word sprite, and the two digit slots are left as
			// they are, which is why changeLangageStyle redraws them when returning to Japanese.
			// Month digits always use the Japanese keys.
			if(_ST_langLow != ""){
				img_disp_month.sprite = dic_numImg["E_m"+app_month.ToString()];
			}else{
				string _ST_month = app_month.ToString();
				if(_ST_month.Length == 2){
					img_mm.sprite = dic_numImg[_ST_month.Substring(0,1)];
					img_m.sprite = dic_numImg[_ST_month.Substring(1,1)];
				}else if (_ST_month.Length == 1){
					img_mm.sprite = sp_n;
					img_m.sprite = dic_numImg[_ST_month.Substring(0,1)];
				}
			}
		}

		if(app_day != DATE.Day){
			app_day = DATE.Day;
			string _ST_day = app_day.ToString();
			// A one-digit day or hour leaves the tens slot blank, so 9 shows as blank then 9.
			if(_ST_day.Length == 2){
				img_dd.sprite = dic_numImg[_ST_day.Substring(0,1)+_ST_langLow];
				img_d.sprite = dic_numImg[_ST_day.Substring(1,1)+_ST_langLow];
			}else if (_ST_day.Length == 1){
				img_dd.sprite = sp_n;
				img_d.sprite = dic_numImg[_ST_day.Substring(0,1)+_ST_langLow];
			}
		}

		if(app_hour != DATE.Hour){
			app_hour = DATE.Hour;
			string _ST_hour = app_hour.ToString();
			if(_ST_hour.Length == 2){
				img_hh.sprite = dic_numImg[_ST_hour.Substring(0,1)+_ST_langLow];
				img_h.sprite = dic_numImg[_ST_hour.Substring(1,1)+_ST_langLow];
			}else if (_ST_hour.Length == 1){
				img_hh.sprite = sp_n;
				img_h.sprite = dic_numImg[_ST_hour.Substring(0,1)+_ST_langLow];
			}
		}

		if(app_min != DATE.Minute){
			app_min = DATE.Minute;
			string _ST_min = app_min.ToString();
			if(_ST_min.Length == 2){
				img_nn.sprite = dic_numImg[_ST_min.Substring(0,1)+_ST_langLow];
				img_n.sprite = dic_numImg[_ST_min.Substring(1,1)+_ST_langLow];
			}else if (_ST_min.Length == 1){
				img_nn.sprite = dic_numImg["0"+_ST_langLow];
				img_n.sprite = dic_numImg[_ST_min.Substring(0,1)+_ST_langLow];
			}
		}


	}

	//-------------------------
	public void changeLangageStyle(string LANGSTR){

		// Converts what is already on screen instead of redrawing from the cached values. The
		// character at index 5 of each slot's current sprite name is used as its digit key, so the
		// sprites of both styles, and the blank, must carry their key at that position in their
		// names.
		string _ST_langLow = "";
		if(LANGSTR == "en"){
			_ST_langLow = "_E";
		}

		img_yyyy.sprite = dic_numImg[img_yyyy.sprite.name.Substring(5,1)+_ST_langLow];
		img_yyy.sprite = dic_numImg[img_yyy.sprite.name.Substring(5,1)+_ST_langLow];		
		img_yy.sprite = dic_numImg[img_yy.sprite.name.Substring(5,1)+_ST_langLow];
		img_y.sprite = dic_numImg[img_y.sprite.name.Substring(5,1)+_ST_langLow];		
		img_dd.sprite = dic_numImg[img_dd.sprite.name.Substring(5,1)+_ST_langLow];
		img_d.sprite = dic_numImg[img_d.sprite.name.Substring(5,1)+_ST_langLow];		
		img_hh.sprite = dic_numImg[img_hh.sprite.name.Substring(5,1)+_ST_langLow];
		img_h.sprite = dic_numImg[img_h.sprite.name.Substring(5,1)+_ST_langLow];		
		img_nn.sprite = dic_numImg[img_nn.sprite.name.Substring(5,1)+_ST_langLow];
		img_n.sprite = dic_numImg[img_n.sprite.name.Substring(5,1)+_ST_langLow];

		// Moves each slot to its stored layout; any language other than en uses the unsuffixed
		// positions taken from the scene in Awake.
		yyyy.transform.localPosition = dispPos_dic["yyyy"+_ST_langLow];
		yyy.transform.localPosition = dispPos_dic["yyy"+_ST_langLow];
		yy.transform.localPosition = dispPos_dic["yy"+_ST_langLow];
		y.transform.localPosition = dispPos_dic["y"+_ST_langLow];
		dd.transform.localPosition = dispPos_dic["dd"+_ST_langLow];
		d.transform.localPosition = dispPos_dic["d"+_ST_langLow];
		hh.transform.localPosition = dispPos_dic["hh"+_ST_langLow];
		h.transform.localPosition = dispPos_dic["h"+_ST_langLow];
		nn.transform.localPosition = dispPos_dic["nn"+_ST_langLow];
		n.transform.localPosition = dispPos_dic["n"+_ST_langLow];
		disp_month.transform.localPosition = dispPos_dic["disp_month"+_ST_langLow];
		disp_day.transform.localPosition = dispPos_dic["disp_day"+_ST_langLow];
		disp_hour.transform.localPosition = dispPos_dic["disp_hour"+_ST_langLow];

		// Only ja and en also change visibility, labels and sizes; any other value gets just the
		// sprite and position changes above.
		if(LANGSTR == "ja"){

			// Alpha 1 shows the month digits and the year and minute labels that English hides
			// with alpha 0.
			img_mm.color = new Color(1,1,1,1);
			img_m.color = new Color(1,1,1,1);
			img_disp_year.color = new Color(1,1,1,1);
			img_disp_min.color = new Color(1,1,1,1);

			img_disp_month.sprite = dic_numImg["month"];
			img_disp_day.sprite = dic_numImg["day"];
			img_disp_hour.sprite = dic_numImg["hour"];

			// The month digits are rebuilt from app_month because changeDisp does not touch them
			// while in English.
			string _ST_month = app_month.ToString();
			if(_ST_month.Length == 2){
				img_mm.sprite = dic_numImg[_ST_month.Substring(0,1)];
				img_m.sprite = dic_numImg[_ST_month.Substring(1,1)];
			}else if (_ST_month.Length == 1){
				img_mm.sprite = sp_n;
				img_m.sprite = dic_numImg[_ST_month.Substring(0,1)];
			}


			yyyy.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			yyy.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			yy.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			y.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			mm.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			m.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			dd.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			d.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			hh.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			h.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			nn.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			n.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
			disp_month.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
			disp_day.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
			disp_hour.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);

			gameObject.transform.Find("bk").gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(750, 185);
		}else if(LANGSTR == "en"){

			img_mm.color = new Color(1,1,1,0);
			img_m.color = new Color(1,1,1,0);
			img_disp_year.color = new Color(1,1,1,0);
			img_disp_min.color = new Color(1,1,1,0);

			// E_m plus the month number, for example E_m3 for March, picks the month-word sprite.
			img_disp_month.sprite = dic_numImg["E_m"+app_month.ToString()];
			img_disp_day.sprite = dic_numImg["day_E"];
			img_disp_hour.sprite = dic_numImg["hour_E"];

			yyyy.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			yyy.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			yy.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			y.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			mm.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			m.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			dd.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			d.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			hh.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			h.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			nn.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			n.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
			disp_month.GetComponent<RectTransform>().sizeDelta = new Vector2(290, 140);
			disp_day.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 120);
			disp_hour.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 120);

			// The English frame is narrower: 550 instead of 750.
			gameObject.transform.Find("bk").gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(550, 185);
		}

	}
	
}
