/*
 * Shows a movable, pinch-zoomable cover sprite. Each accepted move or zoom is copied onto
 * plate_main through followCover, and zoom is kept between scale_def and scale_max while position
 * is kept inside screen limits that grow with zoom. It also builds a latitude and longitude
 * readout out of separate digit and direction sprites, choosing Japanese or "_E" variants by
 * adding a suffix to the lookup keys. Awake has to run before any readout or language call,
 * because it fills the sprite and position dictionaries those methods read from. Taps are passed
 * to starplate.zoomNightSky, and the public zoom methods snap the cover to fixed preset positions
 * and scales.
 */
using System;
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using UnityEngine;

public class plate_cover : MonoBehaviour
{
  /// <summary>
  /// Used only by colorCheck, for the longitude glyphs, when running on mobile while GioService is
  /// not running; otherwise they get blackdisp.
  /// </summary>
  private static readonly Color bluedisp = new Color(0.0f, 0.2f, 0.6f);
  private static readonly Color blackdisp = new Color(0.0f, 0.0f, 0.0f);
  private GioService GioService;
  private plate_main plate_main;
  private starplate starplate;
  private Transform thisTrans;
  private TapGesture gesture_tap;
  private TransformGesture gesture_trans;
  /// <summary>
  /// Last position and scale that StateChangedHandle accepted, restored when a gesture pushes the
  /// scale out of range; both are zero vectors until the first in-range state is recorded.
  /// </summary>
  private Vector3 lockposition;
  private Vector3 lockscale;
  /// <summary>
  /// Lower zoom bound, the scale zoomDef restores, and the reference scale at which chkLimitPos
  /// adds no margin.
  /// </summary>
  private const float scale_def = 0.28f;
  private const float scale_max = 1f;
  /// <summary>
  /// Scale shared by both night presets; it lies inside the 0.28 to 1 gesture range.
  /// </summary>
  private const float scale_zoom = 0.5f;
  private const float nightSky_x = 0.0f;
  private const float nightSky_y = 1.7f;
  private const float nightTime_x = -2.6f;
  private const float nightTime_y = -2.1f;
  private GameObject lat_info;
  private GameObject lat_num2;
  private GameObject lat_num1;
  private GameObject long_info;
  private GameObject long_num3;
  private GameObject long_num2;
  private GameObject long_num1;
  private GameObject lat_do;
  private GameObject long_do;
  /// <summary>
  /// Keys are single digits, "n", "sp_dir_n/s/e/w" and "sp_do", each also present with an "_E"
  /// suffix, so callers can build a key by appending the language suffix.
  /// </summary>
  private Dictionary<string, Sprite> dispSp_dic;
  [SerializeField]
  private Sprite sp_dir_n;
  [SerializeField]
  private Sprite sp_dir_s;
  [SerializeField]
  private Sprite sp_dir_e;
  [SerializeField]
  private Sprite sp_dir_w;
  [SerializeField]
  private Sprite sp_0;
  [SerializeField]
  private Sprite sp_1;
  [SerializeField]
  private Sprite sp_2;
  [SerializeField]
  private Sprite sp_3;
  [SerializeField]
  private Sprite sp_4;
  [SerializeField]
  private Sprite sp_5;
  [SerializeField]
  private Sprite sp_6;
  [SerializeField]
  private Sprite sp_7;
  [SerializeField]
  private Sprite sp_8;
  [SerializeField]
  private Sprite sp_9;
  [SerializeField]
  private Sprite sp_n;
  [SerializeField]
  private Sprite sp_do;
  [SerializeField]
  private Sprite sp_dir_n_E;
  [SerializeField]
  private Sprite sp_dir_s_E;
  [SerializeField]
  private Sprite sp_dir_e_E;
  [SerializeField]
  private Sprite sp_dir_w_E;
  [SerializeField]
  private Sprite sp_0_E;
  [SerializeField]
  private Sprite sp_1_E;
  [SerializeField]
  private Sprite sp_2_E;
  [SerializeField]
  private Sprite sp_3_E;
  [SerializeField]
  private Sprite sp_4_E;
  [SerializeField]
  private Sprite sp_5_E;
  [SerializeField]
  private Sprite sp_6_E;
  [SerializeField]
  private Sprite sp_7_E;
  [SerializeField]
  private Sprite sp_8_E;
  [SerializeField]
  private Sprite sp_9_E;
  [SerializeField]
  private Sprite sp_do_E;
  private SpriteRenderer img_lat_info;
  private SpriteRenderer img_lat_num2;
  private SpriteRenderer img_lat_num1;
  private SpriteRenderer img_long_info;
  private SpriteRenderer img_long_num3;
  private SpriteRenderer img_long_num2;
  private SpriteRenderer img_long_num1;
  private SpriteRenderer img_lat_do;
  private SpriteRenderer img_long_do;
  /// <summary>
  /// Plain keys hold the scene's own local positions as captured in Awake; "_E" keys hold fixed
  /// positions for the English layout.
  /// </summary>
  private Dictionary<string, Vector3> dispPos_dic;

  private void Awake()
  {
    // Keys must be unique: Dictionary.Add throws ArgumentException on a duplicate key.
    this.dispSp_dic = new Dictionary<string, Sprite>();
    this.dispSp_dic.Add("0", this.sp_0);
    this.dispSp_dic.Add("1", this.sp_1);
    this.dispSp_dic.Add("2", this.sp_2);
    this.dispSp_dic.Add("3", this.sp_3);
    this.dispSp_dic.Add("4", this.sp_4);
    this.dispSp_dic.Add("5", this.sp_5);
    this.dispSp_dic.Add("6", this.sp_6);
    this.dispSp_dic.Add("7", this.sp_7);
    this.dispSp_dic.Add("8", this.sp_8);
    this.dispSp_dic.Add("9", this.sp_9);
    this.dispSp_dic.Add("sp_dir_n", this.sp_dir_n);
    this.dispSp_dic.Add("sp_dir_s", this.sp_dir_s);
    this.dispSp_dic.Add("sp_dir_w", this.sp_dir_w);
    this.dispSp_dic.Add("sp_dir_e", this.sp_dir_e);
    this.dispSp_dic.Add("sp_do", this.sp_do);
    this.dispSp_dic.Add("n", this.sp_n);
    this.dispSp_dic.Add("0_E", this.sp_0_E);
    this.dispSp_dic.Add("1_E", this.sp_1_E);
    this.dispSp_dic.Add("2_E", this.sp_2_E);
    this.dispSp_dic.Add("3_E", this.sp_3_E);
    this.dispSp_dic.Add("4_E", this.sp_4_E);
    this.dispSp_dic.Add("5_E", this.sp_5_E);
    this.dispSp_dic.Add("6_E", this.sp_6_E);
    this.dispSp_dic.Add("7_E", this.sp_7_E);
    this.dispSp_dic.Add("8_E", this.sp_8_E);
    this.dispSp_dic.Add("9_E", this.sp_9_E);
    // No separate English "n" sprite exists, so "n_E" maps to sp_n and changeLocateDisp can still
    // append "_E" to every key.
    this.dispSp_dic.Add("n_E", this.sp_n);
    this.dispSp_dic.Add("sp_dir_n_E", this.sp_dir_n_E);
    this.dispSp_dic.Add("sp_dir_s_E", this.sp_dir_s_E);
    this.dispSp_dic.Add("sp_dir_w_E", this.sp_dir_w_E);
    this.dispSp_dic.Add("sp_dir_e_E", this.sp_dir_e_E);
    this.dispSp_dic.Add("sp_do_E", this.sp_do_E);
    // Objects are found by name, so each must exist and be active in the scene; otherwise Find
    // returns null and the GetComponent calls below throw.
    this.lat_info = GameObject.Find("lat_info");
    this.lat_num2 = GameObject.Find("lat_num2");
    this.lat_num1 = GameObject.Find("lat_num1");
    this.long_info = GameObject.Find("long_info");
    this.long_num3 = GameObject.Find("long_num3");
    this.long_num2 = GameObject.Find("long_num2");
    this.long_num1 = GameObject.Find("long_num1");
    this.lat_do = GameObject.Find("lat_do");
    this.long_do = GameObject.Find("long_do");
    this.img_lat_info = this.lat_info.GetComponent<SpriteRenderer>();
    this.img_lat_num2 = this.lat_num2.GetComponent<SpriteRenderer>();
    this.img_lat_num1 = this.lat_num1.GetComponent<SpriteRenderer>();
    this.img_long_info = this.long_info.GetComponent<SpriteRenderer>();
    this.img_long_num3 = this.long_num3.GetComponent<SpriteRenderer>();
    this.img_long_num2 = this.long_num2.GetComponent<SpriteRenderer>();
    this.img_long_num1 = this.long_num1.GetComponent<SpriteRenderer>();
    this.img_lat_do = this.lat_do.GetComponent<SpriteRenderer>();
    this.img_long_do = this.long_do.GetComponent<SpriteRenderer>();
    this.dispPos_dic = new Dictionary<string, Vector3>();
    // Original positions are recorded before changeLangageStyle can move them, which lets a later
    // switch back to "ja" restore the scene layout.
    this.dispPos_dic.Add("lat_info", this.lat_info.transform.localPosition);
    this.dispPos_dic.Add("lat_num2", this.lat_num2.transform.localPosition);
    this.dispPos_dic.Add("lat_num1", this.lat_num1.transform.localPosition);
    this.dispPos_dic.Add("long_info", this.long_info.transform.localPosition);
    this.dispPos_dic.Add("long_num3", this.long_num3.transform.localPosition);
    this.dispPos_dic.Add("long_num2", this.long_num2.transform.localPosition);
    this.dispPos_dic.Add("long_num1", this.long_num1.transform.localPosition);
    this.dispPos_dic.Add("lat_do", this.lat_do.transform.localPosition);
    this.dispPos_dic.Add("long_do", this.long_do.transform.localPosition);
    this.dispPos_dic.Add("lat_info_E", new Vector3(-1f, 0.82f, 0.0f));
    this.dispPos_dic.Add("lat_num2_E", new Vector3(-2.6f, 0.44f, 0.0f));
    this.dispPos_dic.Add("lat_num1_E", new Vector3(-2.1f, 0.44f, 0.0f));
    this.dispPos_dic.Add("long_info_E", new Vector3(2.25f, 0.82f, 0.0f));
    this.dispPos_dic.Add("long_num3_E", new Vector3(0.15f, 0.44f, 0.0f));
    this.dispPos_dic.Add("long_num2_E", new Vector3(0.65f, 0.44f, 0.0f));
    this.dispPos_dic.Add("long_num1_E", new Vector3(1.15f, 0.44f, 0.0f));
    this.dispPos_dic.Add("lat_do_E", new Vector3(-1.55f, 0.35f, 0.0f));
    this.dispPos_dic.Add("long_do_E", new Vector3(1.7f, 0.35f, 0.0f));
    this.starplate = GameObject.Find("starplate").GetComponent<starplate>();
    this.GioService = GameObject.Find("SystemMaster").GetComponent<GioService>();
    this.plate_main = GameObject.Find("plate_main").GetComponent<plate_main>();
    this.thisTrans = this.transform;
    // On mobile the readout starts from the saved latitude and longitude texts; int.Parse throws
    // FormatException if either is not an integer.
    if (SystemMaster.isMobile)
    {
      this.changeLocateDisp(int.Parse(SystemMaster.prefsArgs["plani_gio_lat"]), int.Parse(SystemMaster.prefsArgs["plani_gio_long"]));
      this.colorCheck();
    }
    // Runs after the readout is set, because changeLangageStyle works out its new keys from the
    // sprites currently shown.
    if (SystemMaster.appLang == "en")
      this.changeLangageStyle("en");
  }

  private void OnEnable()
  {
    // Both gestures must be components on this same GameObject; every subscription made here is
    // removed in UnsubscribeEvent.
    this.gesture_trans = this.GetComponent<TransformGesture>();
    this.gesture_trans.TransformStarted += new EventHandler<EventArgs>(this.TransformStartedHandle);
    this.gesture_trans.StateChanged += new EventHandler<GestureStateChangeEventArgs>(this.StateChangedHandle);
    this.gesture_trans.TransformCompleted += new EventHandler<EventArgs>(this.TransformCompletedHandle);
    this.gesture_trans.Cancelled += new EventHandler<EventArgs>(this.CancelledHandle);
    this.gesture_tap = this.GetComponent<TapGesture>();
    this.gesture_tap.Tapped += new EventHandler<EventArgs>(this.tappedHandler);
  }

  private void OnDisable() => this.UnsubscribeEvent();

  private void OnDestroy() => this.UnsubscribeEvent();

  /// <summary>
  /// Removal works with new delegate instances because delegates compare equal by target and
  /// method; it runs on both disable and destroy, and removing a handler that is already gone does
  /// nothing.
  /// </summary>
  private void UnsubscribeEvent()
  {
    this.gesture_trans.TransformStarted -= new EventHandler<EventArgs>(this.TransformStartedHandle);
    this.gesture_trans.StateChanged -= new EventHandler<GestureStateChangeEventArgs>(this.StateChangedHandle);
    this.gesture_trans.TransformCompleted -= new EventHandler<EventArgs>(this.TransformCompletedHandle);
    this.gesture_trans.Cancelled -= new EventHandler<EventArgs>(this.CancelledHandle);
    this.gesture_tap.Tapped -= new EventHandler<EventArgs>(this.tappedHandler);
  }

  private void TransformStartedHandle(object sender, EventArgs e)
  {
    this.plate_main.followCover(this.thisTrans);
  }

  /// <summary>
  /// Fires on every gesture state change and checks the transform in priority order. An
  /// out-of-range scale (judged by x only) reverts both position and scale. Otherwise at most one
  /// axis is clamped per call, so a position beyond both the x and y limits is corrected over two
  /// events. Only a fully in-range state is recorded in the lock fields, so a clamped position is
  /// not recorded on that call. plate_main follows whatever results.
  /// </summary>
  private void StateChangedHandle(object sender, EventArgs e)
  {
    Vector2 limitPos = this.chkLimitPos();
    if (this.thisTrans.localScale.x < scale_def)
    {
      this.thisTrans.position = this.lockposition;
      this.thisTrans.localScale = this.lockscale;
    }
    else if (this.thisTrans.localScale.x > scale_max)
    {
      this.thisTrans.position = this.lockposition;
      this.thisTrans.localScale = this.lockscale;
    }
    else if (this.thisTrans.position.x > limitPos.x)
    {
      this.thisTrans.position = new Vector2(limitPos.x, this.thisTrans.position.y);
    }
    else if (this.thisTrans.position.x < -limitPos.x)
    {
      this.thisTrans.position = new Vector2(-limitPos.x, this.thisTrans.position.y);
    }
    else if (this.thisTrans.position.y > limitPos.y)
    {
      this.thisTrans.position = new Vector2(this.thisTrans.position.x, limitPos.y);
    }
    else if (this.thisTrans.position.y < -limitPos.y)
    {
      this.thisTrans.position = new Vector2(this.thisTrans.position.x, -limitPos.y);
    }
    else
    {
      this.lockposition = this.thisTrans.position;
      this.lockscale = this.thisTrans.localScale;
    }
    this.plate_main.followCover(this.thisTrans);
  }

  private void TransformCompletedHandle(object sender, EventArgs e)
  {
    this.plate_main.followCover(this.thisTrans);
  }

  private void CancelledHandle(object sender, EventArgs e)
  {
  }

  private void tappedHandler(object sender, EventArgs e) => this.starplate.zoomNightSky();

  private Vector2 chkLimitPos()
  {
    // Margin is zero at scale_def and grows linearly with zoom: at 0.5 it is (0.5/0.28 − 1) × 2 ≈
    // 1.57, and at 1 it is about 5.14. Below 0.28 it turns negative.
    float zoomMargin = (this.thisTrans.localScale.x / scale_def - 1f) * 2f;
    // Limits are symmetric, so callers test against both +limit and −limit on each axis.
    return new Vector2(SystemMaster.screenLimitRateSize.x + zoomMargin, SystemMaster.screenLimitRateSize.y + zoomMargin);
  }

  /// <summary>
  /// Public bounds re-check with no scale test; like the gesture handler it corrects at most one
  /// axis per call, and it updates plate_main only when it moved something.
  /// </summary>
  public void chkPlatePos()
  {
    Vector2 limitPos = this.chkLimitPos();
    if (this.thisTrans.position.x > limitPos.x)
    {
      this.thisTrans.position = new Vector2(limitPos.x, this.thisTrans.position.y);
      this.plate_main.followCover(this.thisTrans);
    }
    else if (this.thisTrans.position.x < -limitPos.x)
    {
      this.thisTrans.position = new Vector2(-limitPos.x, this.thisTrans.position.y);
      this.plate_main.followCover(this.thisTrans);
    }
    else if (this.thisTrans.position.y > limitPos.y)
    {
      this.thisTrans.position = new Vector2(this.thisTrans.position.x, limitPos.y);
      this.plate_main.followCover(this.thisTrans);
    }
    else if (this.thisTrans.position.y < -limitPos.y)
    {
      this.thisTrans.position = new Vector2(this.thisTrans.position.x, -limitPos.y);
      this.plate_main.followCover(this.thisTrans);
    }
  }

  /// <summary>
  /// The night presets set position and scale directly without touching lockposition or lockscale,
  /// so a later out-of-range gesture reverts to the last gesture-accepted state, not to the preset.
  /// </summary>
  public void zoomNightTimePos()
  {
    this.thisTrans.position = new Vector3(nightTime_x, nightTime_y, 0.0f);
    this.thisTrans.localScale = new Vector3(scale_zoom, scale_zoom, 0.0f);
    this.plate_main.followCover(this.thisTrans);
  }

  public void zoomNightSkyPos()
  {
    this.thisTrans.position = new Vector3(nightSky_x, nightSky_y, 0.0f);
    this.thisTrans.localScale = new Vector3(scale_zoom, scale_zoom, 0.0f);
    this.plate_main.followCover(this.thisTrans);
  }

  /// <summary>
  /// Centres the cover at the lowest allowed zoom, where chkLimitPos adds no margin.
  /// </summary>
  public void zoomDef()
  {
    this.thisTrans.position = new Vector3(0.0f, 0.0f, 0.0f);
    this.thisTrans.localScale = new Vector3(scale_def, scale_def, 0.0f);
    this.plate_main.followCover(this.thisTrans);
  }

  /// <summary>
  /// Only the longitude glyphs and their degree sign are recoloured; the latitude glyphs keep their
  /// colour.
  /// </summary>
  private void colorCheck()
  {
    if (SystemMaster.isMobile && !this.GioService.isRunning)
    {
      this.img_long_info.color = plate_cover.bluedisp;
      this.img_long_num3.color = plate_cover.bluedisp;
      this.img_long_num2.color = plate_cover.bluedisp;
      this.img_long_num1.color = plate_cover.bluedisp;
      this.img_long_do.color = plate_cover.bluedisp;
    }
    else
    {
      this.img_long_info.color = plate_cover.blackdisp;
      this.img_long_num3.color = plate_cover.blackdisp;
      this.img_long_num2.color = plate_cover.blackdisp;
      this.img_long_num1.color = plate_cover.blackdisp;
      this.img_long_do.color = plate_cover.blackdisp;
    }
  }

  /// <summary>
  /// Writes the readout from whole-degree values; the language suffix comes from
  /// SystemMaster.appLang, not from the last changeLangageStyle call.
  /// </summary>
  public void changeLocateDisp(int LAT, int LONG)
  {
    string postFix = "";
    if (SystemMaster.appLang == "en")
      postFix = "_E";
    // The sign only picks the N/S or E/W sprite; the value is then made positive so the digits are
    // built from its magnitude.
    if (LAT >= 0)
    {
      this.img_lat_info.sprite = this.dispSp_dic["sp_dir_n" + postFix];
    }
    else
    {
      this.img_lat_info.sprite = this.dispSp_dic["sp_dir_s" + postFix];
      LAT = -LAT;
    }
    if (LONG >= 0)
    {
      this.img_long_info.sprite = this.dispSp_dic["sp_dir_e" + postFix];
    }
    else
    {
      this.img_long_info.sprite = this.dispSp_dic["sp_dir_w" + postFix];
      LONG = -LONG;
    }
    // Units go to num1 and tens to num2, and a missing tens digit shows the "n" sprite. For LAT =
    // −35 the sprite is S, num1 = "5" and num2 = "3"; for LAT = 7, num1 = "7" and num2 = "n".
    string latStr = LAT.ToString();
    string key_lat_num1 = "";
    string key_lat_num2 = "";
    if (latStr.Length == 2)
    {
      key_lat_num1 = latStr.Substring(1, 1);
      key_lat_num2 = latStr.Substring(0, 1);
    }
    else if (latStr.Length == 1)
    {
      key_lat_num1 = latStr.Substring(0, 1);
      key_lat_num2 = "n";
    }
    string longStr = LONG.ToString();
    string key_long_num1 = "";
    string key_long_num2 = "";
    string key_long_num3 = "";
    // For LONG = 139: num1 = "9", num2 = "3", num3 = "1". For LONG = 5: "5", "n", "n". LAT must
    // stay within −99..99 and LONG within −999..999; a longer digit string leaves the key empty
    // and the lookups below throw KeyNotFoundException.
    if (longStr.Length == 3)
    {
      key_long_num1 = longStr.Substring(2, 1);
      key_long_num2 = longStr.Substring(1, 1);
      key_long_num3 = longStr.Substring(0, 1);
    }
    else if (longStr.Length == 2)
    {
      key_long_num1 = longStr.Substring(1, 1);
      key_long_num2 = longStr.Substring(0, 1);
      key_long_num3 = "n";
    }
    else if (longStr.Length == 1)
    {
      key_long_num1 = longStr.Substring(0, 1);
      key_long_num2 = "n";
      key_long_num3 = "n";
    }
    this.img_lat_num1.sprite = this.dispSp_dic[key_lat_num1 + postFix];
    this.img_lat_num2.sprite = this.dispSp_dic[key_lat_num2 + postFix];
    this.img_long_num1.sprite = this.dispSp_dic[key_long_num1 + postFix];
    this.img_long_num2.sprite = this.dispSp_dic[key_long_num2 + postFix];
    this.img_long_num3.sprite = this.dispSp_dic[key_long_num3 + postFix];
    // Recolours after each update so the longitude colour matches the current GioService state.
    this.colorCheck();
  }

  /// <summary>
  /// Switches the readout between the Japanese layout and the English ("_E") layout: it swaps glyph
  /// sprites, moves the glyph objects, and replaces the cover image.
  /// </summary>
  public void changeLangageStyle(string LANGSTR)
  {
    string postFix = "";
    if (LANGSTR == "en")
      postFix = "_E";
    // New keys are built from the asset names of the sprites now shown: the character at index 4
    // for direction sprites and at index 5 for digit sprites. Those asset names must follow that
    // pattern, or the lookup throws.
    this.img_lat_info.sprite = this.dispSp_dic["sp_dir_" + this.img_lat_info.sprite.name.Substring(4, 1) + postFix];
    this.img_lat_num2.sprite = this.dispSp_dic[this.img_lat_num2.sprite.name.Substring(5, 1) + postFix];
    this.img_lat_num1.sprite = this.dispSp_dic[this.img_lat_num1.sprite.name.Substring(5, 1) + postFix];
    this.img_long_info.sprite = this.dispSp_dic["sp_dir_" + this.img_long_info.sprite.name.Substring(4, 1) + postFix];
    this.img_long_num3.sprite = this.dispSp_dic[this.img_long_num3.sprite.name.Substring(5, 1) + postFix];
    this.img_long_num2.sprite = this.dispSp_dic[this.img_long_num2.sprite.name.Substring(5, 1) + postFix];
    this.img_long_num1.sprite = this.dispSp_dic[this.img_long_num1.sprite.name.Substring(5, 1) + postFix];
    this.img_lat_do.sprite = this.dispSp_dic["sp_do" + postFix];
    this.img_long_do.sprite = this.dispSp_dic["sp_do" + postFix];
    // Any argument other than "en" restores the positions captured in Awake.
    this.lat_info.transform.localPosition = this.dispPos_dic["lat_info" + postFix];
    this.lat_num2.transform.localPosition = this.dispPos_dic["lat_num2" + postFix];
    this.lat_num1.transform.localPosition = this.dispPos_dic["lat_num1" + postFix];
    this.long_info.transform.localPosition = this.dispPos_dic["long_info" + postFix];
    this.long_num3.transform.localPosition = this.dispPos_dic["long_num3" + postFix];
    this.long_num2.transform.localPosition = this.dispPos_dic["long_num2" + postFix];
    this.long_num1.transform.localPosition = this.dispPos_dic["long_num1" + postFix];
    this.lat_do.transform.localPosition = this.dispPos_dic["lat_do" + postFix];
    this.long_do.transform.localPosition = this.dispPos_dic["long_do" + postFix];
    // Only "ja" and "en" replace the cover image; any other string changes glyphs and positions
    // but leaves the cover sprite as it is.
    switch (LANGSTR)
    {
      case "ja":
        this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("plate_cover_n35");
        break;
      case "en":
        this.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("plate_cover_n35_E");
        break;
    }
  }
}
