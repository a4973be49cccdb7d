/*
 * Turns holding one of four named buttons into repeated time steps on the starplate. down picks
 * the direction and repeat rate from the button name, Update calls press every frame until up, and
 * each step passes flucvalue to starplate.flucMove.
 */
using UnityEngine;


public class shuttle_btns : MonoBehaviour {

    starplate starplate;

    bool press_flag;
    string press_btn_name;
    int flucvalue, keysteplimit, keystep = 0;
    void Awake ()
    {
        this.starplate = GameObject.Find("starplate").GetComponent<starplate>();
    }

    void Update()
    {
        if (press_flag) {
            press();
        }        
    }

    public void down(GameObject OBJ){
        press_btn_name = OBJ.name;

        int step = 3;       //はじめに3分ずつ
        // keystep starts at the limit, so a press fires on its first frame; then fast buttons fire
        // every frame and step buttons every fifth. An unknown name keeps the previous values.
        switch (press_btn_name) {
            case "btn_fast_L": flucvalue = -step; keysteplimit = 1; keystep = keysteplimit; break;
            case "btn_fast_R": flucvalue =  step; keysteplimit = 1; keystep = keysteplimit; break;
            case "btn_step_L": flucvalue = -step; keysteplimit = 5; keystep = keysteplimit; break;
            case "btn_step_R": flucvalue =  step; keysteplimit = 5; keystep = keysteplimit; break;
        }
        press_flag = true;
    }

    public void up(){
        press_flag = false;
     }

    public void press(){

        if(stepContRoll()){
                this.starplate.flucMove("min",flucvalue, false);
        }
    }

    bool stepContRoll(){
        bool result = false;
            // With limit 5 the first call raises keystep to 6 and fires, the next four reach 1 to
            // 4 without firing, and 5 fires again.
            keystep++;
            if(keystep >= keysteplimit){ 
                keystep = 0;
                result = true;              //  クロックリロール
            }
        return result;
    }
}
