/*
 * Shows and toggles starplate.clock_flag through a star icon, which uses the on-sprite at full
 * opacity when the flag is set and the off-sprite at half opacity when it is not. Hovering
 * previews the opposite state once, and leaving restores it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class digit_star : MonoBehaviour {

	starplate	starplate;
	Image		star_image;

	[SerializeField]
	Sprite sp_on;
	[SerializeField]
	Sprite sp_off;

	/// <summary>
	/// Makes the hover preview and its undo each run once per enter and exit.
	/// </summary>
	bool statebool = false;
	
	//-------------------------
	void Awake () {
		starplate=GameObject.Find("starplate").GetComponent<starplate>();

		star_image = GetComponent<Image>();
	}
	
	//-------------------------
	public void starState(){
		if(starplate.clock_flag == true){
			star_image.color = new Color(1,1,1,1);
			star_image.sprite = sp_on;
		}else{
			star_image.color = new Color(1,1,1,0.5f);
			star_image.sprite = sp_off;
		}
	}

	//-------------------------
	public void onEnter(){
		if(statebool == false){
			statebool = true;
			if(starplate.clock_flag == true){
				star_image.sprite = sp_off;				
			}else{
				star_image.color = new Color(1,1,1,1);
				star_image.sprite = sp_on;				
			}
		
		}
	}

	//-------------------------
	public void onClick(GameObject GMOBJ=null){
		bool _toggleFLAG = false;

		// On mobile the date row, time row and frame also toggle, while elsewhere only disp_star
		// does. Nothing toggles while starplate is rolling, and turning the flag on first calls
		// flucMove with clock.
		if(GMOBJ.name == "dispYMD" && SystemMaster.isMobile == true){
			_toggleFLAG = true;
		}else if(GMOBJ.name == "dispHN" && SystemMaster.isMobile == true){
			_toggleFLAG = true;
		}else if(GMOBJ.name == "bk" && SystemMaster.isMobile == true){
			_toggleFLAG = true;
		}else if(GMOBJ.name == "disp_star"){
			_toggleFLAG = true;
		}

		if(_toggleFLAG == true && starplate.isRolling == false){
			if(starplate.clock_flag == true){
				star_image.sprite = sp_off;
				starplate.clock_flag = false;
			}else{
				star_image.sprite = sp_on;
				starplate.flucMove("clock",0,true);
				starplate.clock_flag = true;
			}
		}
	}

	//-------------------------
	public void onExit(){
		if(statebool == true){
			statebool = false;
			starState();			
		}
	}
	
}
