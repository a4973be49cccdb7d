using UnityEngine;

/// <summary>
/// The clock panel's stepper: an up and a down button for the year, month, day, hour and minute,
/// and a reset button. Outside the planets' table only the buttons back towards it are shown.
/// </summary>
public class digit_stepper : MonoBehaviour {

	starplate starplate;
	GameObject stepper_up;
	GameObject stepper_dw;

	//-------------------------
	void Awake () {
		starplate = GameObject.Find("starplate").GetComponent<starplate>();
		stepper_up = transform.Find("stepper_up").gameObject;
		stepper_dw = transform.Find("stepper_dw").gameObject;
	}

	//-------------------------
	// TRG is "year", "month", "day", "hour" or "min".
	public void stepUp(string TRG){
		starplate.flucMove(TRG, 1, true);
	}

	public void stepDown(string TRG){
		starplate.flucMove(TRG, -1, true);
	}

	public void stepReset(){
		starplate.flucMove("reset", 0, true);
	}

	//-------------------------
	// "both" shows every button, "up" only the up buttons and "dw" only the down ones.
	public void stepperState(string STATE){
		stepper_up.SetActive(STATE != "dw");
		stepper_dw.SetActive(STATE != "up");
	}
}
