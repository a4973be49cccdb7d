/*
 * Drives the settings panel. Awake reads the stored preferences from SystemMaster.prefsArgs, fills
 * a five-row city list, sets both switches and the latitude/longitude scrollers, and records every
 * label with its Japanese and English strings. UI handlers then turn each change into a
 * SystemMaster call: changeProper for the planet switch, changeGioService for the location switch,
 * and changeArea for a city pick or a scroller move. The static inLat/inLong pair holds whole
 * degrees for every handler, and the scrollers show the same values as the year of their Date.
 */
using UnityEngine;
using UnityEngine.UI;
using UIWidgets;
using UIWidgets.Examples;
using System.Collections.Generic;

public class poster_setting : MonoBehaviour {
    
    //  +++++ 他スクリプト宣言 +++++
    static SystemMaster SystemMaster;

     
    //■■■■■■■■■■■■■■■■■■■■■■■■■
    bool rescale_flg = false;
    /// <summary>
    /// Maps each label key to its Text component; the same key, plus "_E" for English, finds the
    /// string in textStr_dic, so both dictionaries must share base keys.
    /// </summary>
    Dictionary<string, Text> textTex_dic;
    Dictionary<string, string> textStr_dic;
    /// <summary>
    /// changeLangageStyle picks "areaArgs" plus the same "_E" suffix, so the two keys must follow
    /// that pattern.
    /// </summary>
    Dictionary<string, string[,]> textCity_dic;

    Toggle Toggle_proper, Toggle_location;
    [SerializeField] protected GameObject table_city;
    [SerializeField] protected ListCity ListCityTable;
    [SerializeField] protected ListViewCustomSample ListViewCustomSample;
    [SerializeField] protected Switch Switch_proper, Switch_location; 
    /// <summary>
    /// Used as a plain number picker: the year of Date is the degree value, e.g. 35 degrees is held
    /// as 1 January of year 35.
    /// </summary>
    [SerializeField] protected DateScroller DateScroller_Lat;
    [SerializeField] protected DateScroller DateScroller_Long;

    /// <summary>
    /// Static, so these values are shared by every instance; 35/140 only hold until Awake reads the
    /// stored preferences.
    /// </summary>
    static int inLat = 35;
    static int inLong = 140;

    public bool listSelect_flg;
    
    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void OnDestroy() { 
        //  ■アンロード
        Resources.UnloadUnusedAssets();
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void Awake() { 
        //  +++++ 宣言 +++++
        transform.GetComponent<CanvasScaler>().referenceResolution
         = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;

        SystemMaster = GameObject.Find("SystemMaster").GetComponent<SystemMaster>();


        //  +++++ 設定値のセット +++++
        inLat = int.Parse(SystemMaster.prefsArgs["plani_gio_lat"]);
        // int.Parse throws FormatException unless each preference holds a whole number such as
        // "35".
        inLong = int.Parse(SystemMaster.prefsArgs["plani_gio_long"]);
        // A scroller shows the years 1 and up, so a south or west value leaves it as it is.
        if(inLat >= 1){ DateScroller_Lat.Date = new System.DateTime(inLat, 1, 1); }
        if(inLong >= 1){ DateScroller_Long.Date = new System.DateTime(inLong, 1, 1); }


        //  +++++ テキスト作成 +++++
        string[,] areaArgs = {
            {"東京", "N35°", "E140°"},
            {"名古屋", "N35°", "E137°"},
            {"大阪", "N35°", "E136°"},
            {"明石", "N35°", "E135°"},
            {"福岡", "N34°", "E130°"}
        };
        // Same order and coordinates as the Japanese rows, so a selected index means the same city
        // in either language.
        string[,] areaArgsE = {
            {"Tokyo", "N35°", "E140°"},
            {"Nagoya", "N35°", "E137°"},
            {"Osaka", "N35°", "E136°"},
            {"Akashi", "N35°", "E135°"},
            {"Fukuoka", "N34°", "E130°"}
        };
        textCity_dic = new Dictionary<string, string[,]>();
        textCity_dic.Add("areaArgs", areaArgs);
        textCity_dic.Add("areaArgs_E", areaArgsE);

        // Comparison is cleared before rows are added, so rows keep the order they are added in,
        // which the index switches below rely on.
        ObservableList<ListCityDescription> targetlist = ListCityTable.DataSource;
        targetlist.BeginUpdate();
        targetlist.Comparison = null;
        targetlist.EndUpdate();
        
        // Japanese rows are loaded first; for English, changeLangageStyle at the end of Awake
        // replaces them.
        for (int i = 0; i < areaArgs.GetLength(0); i++)
        {
            ListCityDescription sampleData = new ListCityDescription() { Name = areaArgs[i,0], Lat = areaArgs[i,1], Long = areaArgs[i,2] };
            ListCityTable.DataSource.Add(sampleData);
        }


        //  +++++ スイッチ状態 +++++
        if (SystemMaster.prefsArgs["plani_planet_state"] == "on"){ Switch_proper.SetStatus(true, false); }
        else                                    { Switch_proper.SetStatus(false, false); }

        // With gio_standby, the switch stays usable and an active automatic location locks the
        // city list and longitude scroller; otherwise the switch shows its stored state but is
        // dimmed and locked. The latitude scroller is never locked.
        if(GameObject.Find("SystemMaster").GetComponent<GioService>().gio_standby){
            //  ■クリアされていない場合
            if (SystemMaster.prefsArgs["plani_gio_state"] == "on"){ 
                Switch_location.SetStatus(true, false); 
                //  ■table_cityは編集不可。スクロールも不可
                table_city.GetComponent<CanvasGroup>().alpha = 0.5f;
                table_city.GetComponent<CanvasGroup>().interactable = false;
                DateScroller_Long.GetComponent<CanvasGroup>().alpha = 0.5f;
                DateScroller_Long.GetComponent<CanvasGroup>().interactable = false;
            }
            else {
                Switch_location.SetStatus(false, false); 
            }
        }
        else {
            if (SystemMaster.prefsArgs["plani_gio_state"] == "on"){ Switch_location.SetStatus(true, false); }
            else                                    { Switch_location.SetStatus(false, false); }
            Switch_location.GetComponent<CanvasGroup>().alpha = 0.5f;
            Switch_location.GetComponent<CanvasGroup>().interactable = false;
        }

        // Area names map to row indices 0..4 in areaArgs order; "manual" clears the selection, and
        // any other value leaves SelectedIndex unchanged.
        switch (SystemMaster.prefsArgs["plani_gio_area"]) {
            case "tokyo": ListCityTable.SelectedIndex = 0; break;
            case "nagoya": ListCityTable.SelectedIndex = 1; break;
            case "osaka": ListCityTable.SelectedIndex = 2; break;
            case "akashi": ListCityTable.SelectedIndex = 3; break;
            case "fukuoka": ListCityTable.SelectedIndex = 4; break;
            case "manual": ListCityTable.SelectedIndex = -1; break;
        }
        // GameObject.Find returns only active objects, so every label must be active when Awake
        // runs.
        textTex_dic = new Dictionary<string, Text>();
        textTex_dic.Add("Text_Switch_proper"    , GameObject.Find("Text_Switch_proper").GetComponent<Text>());
        textTex_dic.Add("Text_ti_LatLong"       , GameObject.Find("Text_ti_LatLong").GetComponent<Text>());
        textTex_dic.Add("Text_Switch_locate"    , GameObject.Find("Text_Switch_locate").GetComponent<Text>());
        textTex_dic.Add("Text_Switch_locate_note" , GameObject.Find("Text_Switch_locate_note").GetComponent<Text>());
        textTex_dic.Add("Text_Scroller_LatLong" , GameObject.Find("Text_Scroller_LatLong").GetComponent<Text>());
        textTex_dic.Add("Text_Scroller_Lat"     , GameObject.Find("Text_Scroller_Lat").GetComponent<Text>());
        textTex_dic.Add("Text_Scroller_Long"    , GameObject.Find("Text_Scroller_Long").GetComponent<Text>());
        textTex_dic.Add("Text_ListHead_CIty"    , GameObject.Find("Text_ListHead_CIty").GetComponent<Text>());
        textTex_dic.Add("Text_ListHead_Lat"     , GameObject.Find("Text_ListHead_Lat").GetComponent<Text>());
        textTex_dic.Add("Text_ListHead_Long"    , GameObject.Find("Text_ListHead_Long").GetComponent<Text>());
        textTex_dic.Add("Text_lang"             , GameObject.Find("Text_lang").GetComponent<Text>());
        
        // A missing key pair makes changeLangageStyle throw KeyNotFoundException.
        textStr_dic = new Dictionary<string, string>();
        textStr_dic.Add("Text_Switch_proper"    , "日月惑星表示");
        textStr_dic.Add("Text_ti_LatLong"       , "緯度経度");
        textStr_dic.Add("Text_Switch_locate"    , "経度自動取得");
        textStr_dic.Add("Text_Switch_locate_note" , "自動取得時＝黒色\n手動設定時＝青色");
        textStr_dic.Add("Text_Scroller_LatLong" , "手動設定");
        textStr_dic.Add("Text_Scroller_Lat"     , "北緯");
        textStr_dic.Add("Text_Scroller_Long"    , "東経");
        textStr_dic.Add("Text_ListHead_CIty"    , "都市");
        textStr_dic.Add("Text_ListHead_Lat"     , "緯度");
        textStr_dic.Add("Text_ListHead_Long"    , "経度");
        textStr_dic.Add("Text_lang"             , "言語選択");
        textStr_dic.Add("Text_Switch_proper_E"  , "Sun.Moon,Planets");
        textStr_dic.Add("Text_ti_LatLong_E"     , "Latitude, Longitude");
        textStr_dic.Add("Text_Switch_locate_E"  , "Auto longitude");
        textStr_dic.Add("Text_Switch_locate_note_E"  , "Auto ＝ black\nManual ＝ blue");
        textStr_dic.Add("Text_Scroller_LatLong_E" , "Manual operation");
        textStr_dic.Add("Text_Scroller_Lat_E"   , "N");
        textStr_dic.Add("Text_Scroller_Long_E"  , "E");
        textStr_dic.Add("Text_ListHead_CIty_E"  , "City");
        textStr_dic.Add("Text_ListHead_Lat_E"   , "Lat");
        textStr_dic.Add("Text_ListHead_Long_E"  , "Lon");
        textStr_dic.Add("Text_lang_E"           , "Languages");

        GameObject.Find("Text_version").GetComponent<Text>().text = Application.productName + "  v" + Application.version;

        // Runs last because changeLangageStyle needs both dictionaries and the filled list; other
        // values leave the layout and Japanese texts as set so far.
        if(SystemMaster.deviceRotation_str=="landscape"){ changeLotatePos("landscape"); }
        if(SystemMaster.appLang=="en"){ changeLangageStyle("en"); }
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void Update() {
        //  ■画面倍率さがった
        if( !rescale_flg 
         && transform.GetComponent<CanvasScaler>().referenceResolution
           == GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution
        ){
            // Shows the panel on the first frame where its reference resolution equals the Canvas
            // one; the flag skips the lookups on every later frame.
            rescale_flg = true;
            transform.GetComponent<CanvasGroup>().alpha = 1;
        }
    }


    //  ■proper
    public void changeSwitchProper()
    {
        string toggleStr = "";
        if (Switch_proper.IsOn) { toggleStr = "on"; } 
        else                     { toggleStr = "off"; }

        SystemMaster.changeProper(toggleStr);
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void changeSwitchLocate()
    {
        string toggleStr = "";
        // On locks the city list and longitude scroller as Awake does; off unlocks them and
        // restores the coordinates of the selected city.
        if (Switch_location.IsOn) { 
            toggleStr = "on"; 
            //  ■table_cityは編集不可
            table_city.GetComponent<CanvasGroup>().alpha = 0.5f;
            table_city.GetComponent<CanvasGroup>().interactable = false;
            DateScroller_Long.GetComponent<CanvasGroup>().alpha = 0.5f;
            DateScroller_Long.GetComponent<CanvasGroup>().interactable = false;
        } else {                     
            toggleStr = "off"; 
            //  ■table_cityを編集可
            table_city.GetComponent<CanvasGroup>().alpha = 1;
            table_city.GetComponent<CanvasGroup>().interactable = true;
            DateScroller_Long.GetComponent<CanvasGroup>().alpha = 1;
            DateScroller_Long.GetComponent<CanvasGroup>().interactable = true;

            //  ■table_cityのラベルに依存した処理
            switch (ListCityTable.SelectedIndex) {
                // These coordinates must match areaArgs and changeStateAreaList. For -1 (manual)
                // the last inLat/inLong are kept, and both must be at least 1 for the DateTime
                // calls below.
                case 0 : inLat = 35; inLong = 140; break;   //東京
                case 1 : inLat = 35; inLong = 137; break;   //名古屋
                case 2 : inLat = 35; inLong = 136; break;   //大阪
                case 3 : inLat = 35; inLong = 135; break;   //明石
                case 4 : inLat = 34; inLong = 130; break;   //福岡
                case -1 : break;                            //手動
            }
            DateScroller_Lat.Date = new System.DateTime(inLat, 1, 1);
            DateScroller_Long.Date = new System.DateTime(inLong, 1, 1);
        }

        // Sends the state with both coordinates in one call; when turning on, the current
        // inLat/inLong go unchanged.
        SystemMaster.changeGioService(toggleStr, inLat, inLong);        //　■緯度経度一括送信
    }

    
    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void changeDateScroller_Lat()
    {
        SystemMaster.logScroll("changeDateScroller_Lat:" + DateScroller_Lat.Date.Year);

        inLat = DateScroller_Lat.Date.Year;

        manualSet();
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void changeDateScroller_Long()
    {
        SystemMaster.logScroll("changeDateScroller_Long:" + DateScroller_Long.Date.Year);

        inLong = DateScroller_Long.Date.Year;

        manualSet();
    }
    /// <summary>
    /// Any scroller move counts as manual: both values are resent under "manual", and the list
    /// selection is cleared to -1.
    /// </summary>
    void manualSet(){
        SystemMaster.changeArea("manual", inLat, inLong);   
        ListCityTable.SelectedIndex = -1;
    }
    
    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void changeStateAreaList(ListCity LIST)
    {
        // Sets the row's coordinates, mirrors them into the scrollers, then sends the area name
        // and values.
        SystemMaster.logScroll("select index :"+LIST.SelectedIndex);

        string areaStr="";
        // An index outside 0..4 leaves areaStr empty and sends the previous lat/long.
        switch (LIST.SelectedIndex) {   //　▼ListCityTableと順序を綿密にsync_すること!
            case 0 : areaStr="tokyo";   inLat=35; inLong=140; break;
            case 1 : areaStr="nagoya";  inLat=35; inLong=137; break;
            case 2 : areaStr="osaka";   inLat=35; inLong=136; break;
            case 3 : areaStr="akashi";  inLat=35; inLong=135; break;
            case 4 : areaStr="fukuoka"; inLat=34; inLong=130; break;
        }
        listSelect_flg = true;
        DateScroller_Lat.Date = new System.DateTime(inLat, 1, 1);
        DateScroller_Long.Date = new System.DateTime(inLong, 1, 1);

        SystemMaster.changeArea(areaStr, inLat, inLong);
    }


    //■■■■言語ボタン■■■■
    public void langBtnDw(string LANGSTR) {
        // Only passes the code on; texts change when changeLangageStyle is called.
        SystemMaster.changeLang(LANGSTR);
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void changeLotatePos(string LOTATESTR) {
        // Only the exact strings "portlate" and "landscape" move the three objects to fixed local
        // positions; any other value does nothing.
        GameObject panelsObj = GameObject.Find("panels");
        GameObject qrObj = GameObject.Find("QR");
        GameObject langageObj = GameObject.Find("langage");
        if(LOTATESTR == "portlate") {
            panelsObj.GetComponent<RectTransform>().localPosition = new Vector2(0, 121);
            qrObj.GetComponent<RectTransform>().localPosition = new Vector2(120, -229);
            langageObj.GetComponent<RectTransform>().localPosition = new Vector2(-160, -193);
        }
        if(LOTATESTR == "landscape") {
            panelsObj.GetComponent<RectTransform>().localPosition = new Vector2(-124, 0);
            qrObj.GetComponent<RectTransform>().localPosition = new Vector2(279, 50);
            langageObj.GetComponent<RectTransform>().localPosition = new Vector2(283, -205);
        }
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void changeLangageStyle(string LANGSTR) {

        string PostFix = "";
        if(LANGSTR=="en"){ PostFix = "_E"; }
        
        //  +++++ テキスト変更 +++++
        textTex_dic["Text_Switch_proper"].text = textStr_dic["Text_Switch_proper"+PostFix];
        textTex_dic["Text_ti_LatLong"].text = textStr_dic["Text_ti_LatLong"+PostFix];
        textTex_dic["Text_Switch_locate"].text = textStr_dic["Text_Switch_locate"+PostFix];
        textTex_dic["Text_Switch_locate_note"].text = textStr_dic["Text_Switch_locate_note"+PostFix];
        textTex_dic["Text_Scroller_LatLong"].text = textStr_dic["Text_Scroller_LatLong"+PostFix];
        textTex_dic["Text_Scroller_Lat"].text = textStr_dic["Text_Scroller_Lat"+PostFix];
        textTex_dic["Text_Scroller_Long"].text = textStr_dic["Text_Scroller_Long"+PostFix];
        textTex_dic["Text_ListHead_CIty"].text = textStr_dic["Text_ListHead_CIty"+PostFix];
        textTex_dic["Text_ListHead_Lat"].text = textStr_dic["Text_ListHead_Lat"+PostFix];
        textTex_dic["Text_ListHead_Long"].text = textStr_dic["Text_ListHead_Long"+PostFix];
        textTex_dic["Text_lang"].text = textStr_dic["Text_lang"+PostFix];

        //  +++++ 緯度経度：リスト内文字変更 +++++
        int lastIndex = ListCityTable.SelectedIndex;
        ListCityTable.DataSource.Clear();
        string[,] areaArgs = textCity_dic["areaArgs"+PostFix];
        for (int i = 0; i < areaArgs.GetLength(0); i++)
        {
            ListCityDescription sampleData = new ListCityDescription() { Name = areaArgs[i,0], Lat = areaArgs[i,1], Long = areaArgs[i,2] };
            ListCityTable.DataSource.Add(sampleData);
        }
        if(lastIndex>=0){ ListCityTable.SelectedIndex = lastIndex; }

        //  +++++ 問い合わせ：言語別文字サイズ調整 +++++
        GameObject qrObj = GameObject.Find("QR");
        switch(LANGSTR){
            case "ja":  
                textTex_dic["Text_Switch_proper"].fontSize = 24;
                textTex_dic["Text_ti_LatLong"].fontSize = 20;
                textTex_dic["Text_Switch_locate"].fontSize = 24;
                textTex_dic["Text_Scroller_LatLong"].fontSize = 24;
                qrObj.GetComponent<CanvasGroup>().alpha = 1; 
            break;
            case "en":  
                textTex_dic["Text_Switch_proper"].fontSize = 20;
                textTex_dic["Text_ti_LatLong"].fontSize = 18;
                textTex_dic["Text_Switch_locate"].fontSize = 20;
                textTex_dic["Text_Scroller_LatLong"].fontSize = 20;
                qrObj.GetComponent<CanvasGroup>().alpha = 0; 
            break;
        }
    }
}
