using System;
using UnityEngine;

/// <summary>
/// The device's location service. While it runs, the device's longitude, rounded to a degree,
/// becomes the saved longitude and turns the plate; the latitude stays the saved one.
/// </summary>
public class GioService : MonoBehaviour {

	SystemMaster SystemMaster;
	starplate starplate;

	/// <summary>
	/// The device's location service can be used.
	/// </summary>
	public bool gio_standby;
	public bool isRunning;

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	void Awake() {
		this.SystemMaster = GetComponent<SystemMaster>();
		this.starplate = GameObject.Find("starplate").GetComponent<starplate>();
		gio_standby = Input.location.isEnabledByUser;
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	public void startService() {
		if(gio_standby && !isRunning){
			Input.location.Start();
			isRunning = true;
		}
	}

	public void stopService() {
		if(isRunning){
			Input.location.Stop();
			isRunning = false;
		}
	}

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	void Update() {
		gio_standby = Input.location.isEnabledByUser;
		// A device turned on after the start is followed while the saved state is on.
		if(SystemMaster.prefsArgs["plani_gio_state"] == "on"){ startService(); }
		if(isRunning && Input.location.status == LocationServiceStatus.Running){
			int _long = (int)Math.Round(Input.location.lastData.longitude);
			if(_long.ToString() != SystemMaster.prefsArgs["plani_gio_long"]){
				SystemMaster.prefsChange("plani_gio_long", _long.ToString(), true);
				starplate.upDateLocate(int.Parse(SystemMaster.prefsArgs["plani_gio_lat"]), _long);
			}
		}
	}
}
