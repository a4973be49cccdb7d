/*
 * Coordinates the rotating star dial. Awake finds the cover, main plate, planets, clock and star
 * display by object name and fills the month start angles; Start rolls the plate to
 * clockmaster.date_app. setRollPlate is the common path: it moves the markers, places the planets
 * and rotates plate_main by the angle from getRollTime. Clock ticks arrive through
 * clockChangePlate and button steps through flucMove, and clock_flag decides whether a tick
 * rotates the plate or only moves markers.
 */
using UnityEngine;

public class starplate : MonoBehaviour {

        SystemMaster SystemMaster;
        plate_cover plate_cover;
        plate_main plate_main;
        planets planets;
        clockmaster clockmaster;
        digit_star digit_star;

    GameObject marker_time, marker_date;

    CanvasGroup dispHN_canvasGr;

    /// <summary>
    /// Pressing the active zoom again returns to "normal"; pressing the other zoom switches
    /// directly.
    /// </summary>
    string zoomMode = "normal";

    public  bool clock_flag = true;
    /// <summary>
    /// While true, flucMove drops new steps; flucMove sets it before each step.
    /// </summary>
    public  bool isRolling;

    /// <summary>
    /// Angle in degrees where each month starts, index 0 for January; getRollTime interpolates days
    /// between an entry and the next.
    /// </summary>
    static float[] monthDeg_array = new float[12];


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void Awake() {
        this.SystemMaster = GameObject.Find("SystemMaster").GetComponent<SystemMaster>();
        this.plate_cover = GameObject.Find("plate_cover").GetComponent<plate_cover>();
        this.plate_main = GameObject.Find("plate_main").GetComponent<plate_main>();
        this.planets = GameObject.Find("planets").GetComponent<planets>();
        this.clockmaster = GameObject.Find("clockdisp").GetComponent<clockmaster>();
            dispHN_canvasGr = GameObject
            .Find("dispHN")
            .GetComponent<CanvasGroup>();

        this.digit_star = GameObject.Find("disp_star").GetComponent<digit_star>();
            
        
        marker_time = GameObject.Find("spr_markerTime");
        marker_date = GameObject.Find("spr_markerDate");

        monthDeg_array[0] = 0f;
        monthDeg_array[1] = 30.500f;
        monthDeg_array[2] = 58.342f;
        monthDeg_array[3] = 88.885f;
        monthDeg_array[4] = 118.433f;
        monthDeg_array[5] = 148.973f;
        monthDeg_array[6] = 178.552f;
        monthDeg_array[7] = 209.072f;
        monthDeg_array[8] = 239.660f;
        monthDeg_array[9] = 269.272f;
        monthDeg_array[10] = 299.833f;
        monthDeg_array[11] = 329.445f;
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void Start() {
        setRollPlate(this.clockmaster.date_app, false);
    }



    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void zoomNightTime() {
        if(zoomMode!= "zoomNightTime") {
            zoomMode = "zoomNightTime";
            this.plate_cover.zoomNightTimePos();
        }else{
            zoomMode = "normal";
            this.plate_cover.zoomDef();
        }
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void zoomNightSky() {
        if(zoomMode!= "zoomNightSky") {
            zoomMode = "zoomNightSky";
            this.plate_cover.zoomNightSkyPos();
        }else{
            zoomMode = "normal";
            this.plate_cover.zoomDef();
        }
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void zoomReset() {
        zoomMode = "normal";
        this.plate_cover.zoomDef();
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void clockState(bool STATE) {
        // On mobile dispHN is shown or hidden with the flag, and digit_star is told in either
        // case.
        if(STATE==true){
            clock_flag = true;
            if(SystemMaster.isMobile){  
                dispHN_canvasGr.alpha = 1;
            }
        }else{
            clock_flag = false;
            if(SystemMaster.isMobile){  
                dispHN_canvasGr.alpha = 0;
            }
        }
        this.digit_star.starState();
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void upDateLocate(int LAT, int LONG) {
        // Only longitude reaches plate_main.
        SystemMaster.logScroll("\tupDateLocate LAT:" + LAT.ToString() + " LONG:" + LONG.ToString());
        this.plate_cover.changeLocateDisp(LAT, LONG);
        this.plate_main.changLong(LONG);
    }
    

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void flucMove(string TRG, int VAL, bool ANIMFLAG) {
        // A target other than "clock" stops clock-driven rotation until clockState(true); the new
        // time from flucTime is applied at once.
        if(!isRolling){
            isRolling = true;

            if(TRG=="clock"){   clockState(true);   }
            else                {   clockState(false);  }

            setRollPlate(this.clockmaster.flucTime(TRG, VAL), ANIMFLAG);
        }
    }
    
    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void clockChangePlate(System.DateTime DATETIME) {
        SystemMaster.logScroll("\t▽clockMovePlate : "+DATETIME.ToString("yyyy.MM.dd HH:mm"));

        // With clock_flag false the plate keeps its angle, and planets follow the tick only on
        // mobile.
        if(clock_flag){
            //　▼文字盤回転
            setRollPlate(DATETIME, true);
        }else {
            rePlaceMarker(DATETIME);
            if(SystemMaster.isMobile){  planets.properPosition(DATETIME);   }
        }
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    private void setRollPlate(System.DateTime DATETIME, bool ANIMFLAG) {
        //　●文字盤回転処理
        //　▼マーカー位置移動
        rePlaceMarker(DATETIME);
        //  ▼惑星移動
        planets.properPosition(DATETIME);                           
        //文字盤回転
        plate_main.setRoll(getRollTime(DATETIME), ANIMFLAG);                      //  ■回転角算出
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    private void rePlaceMarker(System.DateTime DATETIME) {
        //  マーカー位置移動
        Vector3 pos_TIME = marker_time.transform.localEulerAngles;
        // The time marker follows clockmaster.date_current, not DATETIME; only the date marker
        // uses DATETIME.
        pos_TIME.z = getRollTime(this.clockmaster.date_current, "TIME");

        Vector3 pos_DAY = marker_date.transform.localEulerAngles;
        pos_DAY.z = getRollTime(DATETIME, "DAY");

        marker_time.transform.localEulerAngles = pos_TIME;
        marker_date.transform.localEulerAngles = pos_DAY;
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    private float getRollTime(System.DateTime TIMEVALUE, string MODE=null) {
        System.DateTime targetTime = TIMEVALUE;
        float resValue = 0;
        
        // e.g. 15 December: lastM 329.445, nextM 360, 31 days, step about 0.986, DayValue about
        // 343.24.
        int DateMax = System.DateTime.DaysInMonth(targetTime.Year, targetTime.Month);
        float lastM = monthDeg_array[targetTime.Month - 1];
        float nextM = 0;
        if (targetTime.Month == 12)
        {
            nextM = 360;
        }
        else if (targetTime.Month == 2)
        {
            // February spans 28 days up to 58.1 in every year, e.g. day 15 gives about 44.3; the
            // leap day gets the fixed 57.614 below.
            nextM = 58.1f;
            DateMax = 28;
        }
        else
        {
            nextM = monthDeg_array[targetTime.Month];
        }
        float inv = (nextM - lastM) / DateMax;
        float DayValue = lastM + (inv * (targetTime.Day - 1));
        if (System.DateTime.IsLeapYear(targetTime.Year) && targetTime.Month == 2  && targetTime.Day == 29)
        {
            DayValue      = 57.614f;
        }

        // Minutes since midnight scaled to a full turn, e.g. 06:00 gives 360 × 360 / 1440 = 90.
        float TimeValue = (((targetTime.Minute) + (targetTime.Hour) * 60f) * 360f) / (24*60f);
        
        // DAY gives the negated day angle, TIME the time angle alone, and no mode their sum.
        if(MODE == "DAY"){
            resValue = 0 - DayValue;
        }else if (MODE == "TIME"
         ){
            resValue = TimeValue;
        }else{
            resValue = DayValue + TimeValue;
        }
        // Only DAY results drop below -180: 15 December gives -343.24, raised to 16.76.
        if(resValue < -180){
            resValue = resValue + 360;
        }
        return resValue;
    }




	//■■■■言語変更■■■■
	public void changeLangageStyle(string LANGSTR) {
        // Forwards the code to the cover, main plate and planets in that order.
        this.plate_cover.changeLangageStyle(LANGSTR);
        this.plate_main.changeLangageStyle(LANGSTR);
        this.planets.changeLangageStyle(LANGSTR);
	}

}
