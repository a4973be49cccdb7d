/*
 * Controls a link panel. Awake copies the main Canvas reference resolution onto this panel's
 * scaler, Update makes the panel visible once both match, and linkBtnDw opens a fixed web page
 * through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

public class poster_sitelink : MonoBehaviour {

    //■■■■変数■■■■
    bool rescale_flg = false;

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void Awake() { 
        //  +++++ 宣言 +++++
        transform.GetComponent<CanvasScaler>().referenceResolution
         = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;
    }

    void Start() {
        resetPos();
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void Update() {
        //  ■画面倍率さがった
        if( !rescale_flg 
         && transform.GetComponent<CanvasScaler>().referenceResolution
           == GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution
        ){
            // The flag limits this to the first matching frame.
            rescale_flg = true;
            transform.GetComponent<CanvasGroup>().alpha = 1;
        }
    }


    //■■■■■■■■■■■■■■■■■■■■■■■■■
    public void linkBtnDw()
    {
        Application.OpenURL("http://www.science-museum.example/study/astro/hayami.html");
    }

    //■■■■■■■■■■■■■■■■■■■■■■■■■
    void resetPos() {

    }
    public void changeLotatePos(string LOTATESTR) {

    }
}
