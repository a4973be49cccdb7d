/*
 * Draws seven bodies on a rotated chart, placing each from per-day ra and dec values read once
 * from a bundled text table. Awake loads the whole table into a dictionary keyed by date string,
 * finds the body objects and sets their draw order, and Start then applies the saved show/hide
 * preference. Callers drive properPosition with a time. It maps the time to a date key and, only
 * when that key changes, moves every body through movePlanets and movePlanet, or hides the chart
 * and points the stepper toward the covered range. stateAct shows or hides the bodies and stores
 * the choice, and changeLangageStyle swaps their sprite sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class planets : MonoBehaviour
{
    private SystemMaster SystemMaster;
    private GameObject btn_planets;
    private GameObject stepper;

    /// <summary>
    /// Maps a "yyyy-MM-dd" key to body code to values, and is filled only by loadProperData in
    /// Awake, so that must run before any lookup.
    /// </summary>
    private Dictionary<string, Dictionary<string, planet>> proper_motion_dic;
    /// <summary>
    /// These hold the first and last header dates in the table, and properPosition compares against
    /// them to choose a stepper direction.
    /// </summary>
    private DateTime proper_motion_start;
    private DateTime proper_motion_end;
    /// <summary>
    /// Holds the key last applied, or the text "proper data none!" after a miss. It is static, so
    /// every instance shares it, and properPosition compares against it to skip repeat work.
    /// </summary>
    public static string proper_day;

    /// <summary>
    /// Mirrors whether the seven bodies are shown, and stateAct uses it to ignore requests that
    /// change nothing.
    /// </summary>
    public bool visible_flag = true;

    private GameObject SUN, MOO, MER, VEN, MAR, JUP, SAT;

    private void Awake(){
        // Runs first so the table is ready before any properPosition call. If the resource is
        // missing, Resources.Load returns null and reading its text throws.
        loadProperData();

        SUN = GameObject.Find("SUN");
        MOO = GameObject.Find("MOO");
        MER = GameObject.Find("MER");
        VEN = GameObject.Find("VEN");
        MAR = GameObject.Find("MAR");
        JUP = GameObject.Find("JUP");
        SAT = GameObject.Find("SAT");

        var myrot = transform;
        var nowAngle = myrot.eulerAngles;
        // Only z is replaced here, and x and y keep their current values.
        nowAngle.z = 192.25f;
        myrot.eulerAngles = nowAngle; 

        // A higher sortingOrder draws on top, so where bodies overlap the Sun covers the Moon,
        // then Venus, Jupiter, Mars and Saturn, with Mercury beneath all.
        SUN.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingOrder = 6;
        MOO.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingOrder = 5;
        VEN.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingOrder = 4;
        JUP.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingOrder = 3;
        MAR.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingOrder = 2;
        SAT.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingOrder = 1;
        MER.transform.GetChild(0).gameObject.GetComponent<Renderer>().sortingOrder = 0;

        // These are looked up in Awake, so Start and every later call can use SystemMaster, the
        // button and the stepper.
        this.SystemMaster = GameObject.Find("SystemMaster").GetComponent<SystemMaster>();
        this.btn_planets = GameObject.Find("btn_planets");
        stepper = GameObject.Find("stepper");

        // Any other language keeps the sprites the scene already has.
        if (SystemMaster.appLang == "en"){
            changeLangageStyle("en");
        }

    }

    private void Start(){
        // Start runs after every Awake, so SystemMaster is set. visible_flag starts true, and only
        // the exact value "off" clears it and deactivates the bodies.
        if(SystemMaster.prefsArgs["plani_planet_state"] == "off"){
            visible_flag = false;
            SUN.SetActive(false);
            MOO.SetActive(false);
            MER.SetActive(false);
            VEN.SetActive(false);
            MAR.SetActive(false);
            JUP.SetActive(false);
            SAT.SetActive(false);
        }
    }

    public void properPosition(DateTime DATETIME){
        string proper_day_now = properDayCal(DATETIME);
        // Skips all work while the date key is unchanged. After a miss, proper_day holds the
        // sentinel, which never equals a date key, so out-of-range times rerun the else branch on
        // every call.
        if (proper_day != proper_day_now){
            // Keys exist only for header dates in the table, so a day inside the start-end span
            // but absent from the file also takes the else branch.
            if(proper_motion_dic.ContainsKey(proper_day_now)){
                movePlanets(proper_day_now);
                if (!SystemMaster.isMobile){
                    if (!btn_planets.activeSelf){
                        btn_planets.SetActive(true);
                        // The user's hide choice stays on the seven bodies (stateAct), so the
                        // chart itself always comes back with the data.
                        gameObject.SetActive(true);
                    }
                    // Inside the table the stepper may move in both directions.
                    stepper.GetComponent<digit_stepper>().stepperState("both");
                }
            }else{
                //Canvas Btn表示
                if(!SystemMaster.isMobile){
                    // The button and chart are hidden together, and only while the button is still
                    // shown, mirroring the show path above.
                    if (btn_planets.activeSelf){
                    btn_planets.SetActive(false);
                    gameObject.SetActive(false);
                    }
                    //  Stepper Btn表示
                    if(DateTime.Parse(proper_day_now, CultureInfo.InvariantCulture) < proper_motion_start){
                        // Before the first table date only stepping up is offered, and after the
                        // last only stepping down. A gap inside the span leaves the stepper state
                        // untouched.
                        stepper.GetComponent<digit_stepper>().stepperState("up");
                    }else if(DateTime.Parse(proper_day_now, CultureInfo.InvariantCulture) > proper_motion_end){
                        stepper.GetComponent<digit_stepper>().stepperState("dw");
                    }
                }
                // Set on mobile and desktop alike, so the cached key no longer matches any date.
                proper_day = "proper data none!";
            }
        }
    }

    public void movePlanets(string DATEStr){
        SystemMaster.logScroll("\t▽movePlanets: " + DATEStr);
        // Recorded before the lookups, so if a body code is missing the indexer throws
        // KeyNotFoundException with proper_day already updated.
        proper_day = DATEStr;
        var this_day_dic = proper_motion_dic[DATEStr];

        var ra = this_day_dic["SUN"].ra;
        var dec = this_day_dic["SUN"].dec;
        movePlanet(SUN, ra, dec);

        ra = this_day_dic["MOO"].ra;
        dec = this_day_dic["MOO"].dec;
        movePlanet(MOO, ra, dec);

        ra = this_day_dic["MER"].ra;
        dec = this_day_dic["MER"].dec;
        movePlanet(MER, ra, dec);

        ra = this_day_dic["VEN"].ra;
        dec = this_day_dic["VEN"].dec;
        movePlanet(VEN, ra, dec);

        ra = this_day_dic["MAR"].ra;
        dec = this_day_dic["MAR"].dec;
        movePlanet(MAR, ra, dec);

        ra = this_day_dic["JUP"].ra;
        dec = this_day_dic["JUP"].dec;
        movePlanet(JUP, ra, dec);

        ra = this_day_dic["SAT"].ra;
        dec = this_day_dic["SAT"].dec;
        movePlanet(SAT, ra, dec);
    }

    /// <summary>
    /// The parent turns to z = 90 - RA degrees, and the image child sits on its local y axis at r -
    /// r*DEC/90. So DEC 90 gives 0 (the center), DEC 0 gives 5.26 and DEC -30 gives 5.26 + 1.75 =
    /// 7.01. RA 0 turns the parent to 90 degrees and RA 90 to 0.
    /// </summary>
    private void movePlanet(GameObject PLANETOBJ, float RA, float DEC){
        var r = 5.26f;
        var PLANETGAM = PLANETOBJ.transform.GetChild(0).gameObject;
        var myrot = PLANETOBJ.transform;
        var imgTrans = PLANETGAM.transform;
        var nowAngle = myrot.eulerAngles;
        nowAngle.z = -RA+90f;
        imgTrans.localPosition = new Vector3(0f, r-r*DEC/90f, 0f);
        myrot.localRotation = Quaternion.Euler(nowAngle);
    }

    private string properDayCal(DateTime DATETIME){
        DateTime calDATETIME = DATETIME;
        // Times before 09:00 count as the previous day, so day D at 08:59 gives the key of day
        // D-1, while 09:00 gives day D. DateTime.Kind is not consulted.
        if (calDATETIME.Hour < 9){
            calDATETIME = calDATETIME.AddDays(-1);
        }
        // Invariant culture keeps the hyphenated form matching the 10-character date keys cut from
        // the table headers.
        return calDATETIME.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    public void stateAct(bool STATE){
        // The preference is written only on a real change of state.
        if(STATE != visible_flag){
            if(STATE){
                visible_flag = true;
                SUN.SetActive(true);
                MOO.SetActive(true);
                MER.SetActive(true);
                VEN.SetActive(true);
                MAR.SetActive(true);
                JUP.SetActive(true);
                SAT.SetActive(true);
                SystemMaster.prefsChange("plani_planet_state", "on", true);
            } else {
                visible_flag = false;
                SUN.SetActive(false);
                MOO.SetActive(false);
                MER.SetActive(false);
                VEN.SetActive(false);
                MAR.SetActive(false);
                JUP.SetActive(false);
                SAT.SetActive(false);
                SystemMaster.prefsChange("plani_planet_state", "off", true);
            }
        }
    }

    private void loadProperData(){
        // The whole table is read at once, and lines are split on '\n' only.
        var properMotionTxt = Resources.Load("2018-28",typeof(TextAsset)) as TextAsset;
        var properMotionTxtArray = properMotionTxt.text.Split('\n');
        int lineCnt = properMotionTxtArray.Length;

        proper_motion_dic = new Dictionary<string, Dictionary<string, planet>> {};
        for (int i = 0; i < lineCnt; i++) {
            var txtLine = properMotionTxtArray[i];
            if(txtLine != ""){
                // Each record is a header line starting with "UTC", with the date in columns 5-14,
                // followed by exactly seven body lines. Other lines outside a record are skipped.
                // Every non-empty line needs at least three characters, or Substring throws.
                if(txtLine.Substring(0,3) == "UTC"){
                    var txtDateTime = txtLine.Substring(5, 10);
                    // The start date is taken only when the very first line is a header; otherwise
                    // proper_motion_start stays DateTime.MinValue. Every later header overwrites
                    // the end, so it ends as the last header's date.
                    if(i == 0){
                        proper_motion_start = DateTime.Parse(txtDateTime, CultureInfo.InvariantCulture);
                    }else{
                        proper_motion_end = DateTime.Parse(txtDateTime, CultureInfo.InvariantCulture);
                    }
                    // A repeated date makes Add throw ArgumentException, and so does a repeated
                    // body code within one record.
                    proper_motion_dic.Add(txtDateTime, new Dictionary<string, planet>{});
                    // Body lines hold the code in columns 0-2, ra in columns 21-26 and dec in
                    // columns 44-49, and the codes must be the seven that movePlanets indexes. A
                    // record with fewer than seven following lines throws
                    // IndexOutOfRangeException.
                    proper_motion_dic[txtDateTime].Add(properMotionTxtArray[i+1].Substring(0, 3), new planet{ra = float.Parse(properMotionTxtArray[i+1].Substring(21, 6), CultureInfo.InvariantCulture), dec = float.Parse(properMotionTxtArray[i+1].Substring(44, 6), CultureInfo.InvariantCulture)});
                    proper_motion_dic[txtDateTime].Add(properMotionTxtArray[i+2].Substring(0, 3), new planet{ra = float.Parse(properMotionTxtArray[i+2].Substring(21, 6), CultureInfo.InvariantCulture), dec = float.Parse(properMotionTxtArray[i+2].Substring(44, 6), CultureInfo.InvariantCulture)});
                    proper_motion_dic[txtDateTime].Add(properMotionTxtArray[i+3].Substring(0, 3), new planet{ra = float.Parse(properMotionTxtArray[i+3].Substring(21, 6), CultureInfo.InvariantCulture), dec = float.Parse(properMotionTxtArray[i+3].Substring(44, 6), CultureInfo.InvariantCulture)});
                    proper_motion_dic[txtDateTime].Add(properMotionTxtArray[i+4].Substring(0, 3), new planet{ra = float.Parse(properMotionTxtArray[i+4].Substring(21, 6), CultureInfo.InvariantCulture), dec = float.Parse(properMotionTxtArray[i+4].Substring(44, 6), CultureInfo.InvariantCulture)});
                    proper_motion_dic[txtDateTime].Add(properMotionTxtArray[i+5].Substring(0, 3), new planet{ra = float.Parse(properMotionTxtArray[i+5].Substring(21, 6), CultureInfo.InvariantCulture), dec = float.Parse(properMotionTxtArray[i+5].Substring(44, 6), CultureInfo.InvariantCulture)});
                    proper_motion_dic[txtDateTime].Add(properMotionTxtArray[i+6].Substring(0, 3), new planet{ra = float.Parse(properMotionTxtArray[i+6].Substring(21, 6), CultureInfo.InvariantCulture), dec = float.Parse(properMotionTxtArray[i+6].Substring(44, 6), CultureInfo.InvariantCulture)});
                    proper_motion_dic[txtDateTime].Add(properMotionTxtArray[i+7].Substring(0, 3), new planet{ra = float.Parse(properMotionTxtArray[i+7].Substring(21, 6), CultureInfo.InvariantCulture), dec = float.Parse(properMotionTxtArray[i+7].Substring(44, 6), CultureInfo.InvariantCulture)});
                    // Together with the loop's own increment, this lands on the line after the
                    // seventh body line.
                    i = i + 7;
                }
            }
        }
    }

    /// <summary>
    /// Renderers are taken from each body's first child, the same image child that movePlanet
    /// positions.
    /// </summary>
    public void changeLangageStyle(string LANGSTR){
        SpriteRenderer spriteRendererSUN = SUN.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererMOO = MOO.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererMER = MER.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererVEN = VEN.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererMAR = MAR.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererJUP = JUP.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        SpriteRenderer spriteRendererSAT = SAT.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();

        // Array.Find returns null when no sprite has the name, which leaves that body without an
        // image. Any language other than "ja" or "en" changes nothing.
        if(LANGSTR == "ja") {
            Sprite[] sprites = Resources.LoadAll<Sprite>("planet-images");
            spriteRendererSUN.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("SUN"));
            spriteRendererMOO.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("MOO"));
            spriteRendererMER.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("MER"));
            spriteRendererVEN.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("VEN"));
            spriteRendererMAR.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("MAR"));
            spriteRendererJUP.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("JUP"));
            spriteRendererSAT.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("SAT"));
        }else if(LANGSTR == "en") {
            // English sprites carry an "_E" suffix and are loaded from a separate resource folder.
            Sprite[] sprites = Resources.LoadAll<Sprite>("planet-images_E");
            spriteRendererSUN.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("SUN_E"));
            spriteRendererMOO.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("MOO_E"));
            spriteRendererMER.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("MER_E"));
            spriteRendererVEN.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("VEN_E"));
            spriteRendererMAR.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("MAR_E"));
            spriteRendererJUP.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("JUP_E"));
            spriteRendererSAT.sprite = Array.Find(sprites, (sprite) => sprite.name.Equals("SAT_E"));
        }
    }
 
    /// <summary>
    /// Holds one body's two values for one day; loadProperData fills it and movePlanets reads it.
    /// </summary>
    public class planet {
        public float ra { get; set; }
        public float dec { get; set; }
    }
}
