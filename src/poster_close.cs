using UnityEngine;
using UnityEngine.UI;

#nullable disable
public class poster_close : MonoBehaviour
{
    private bool rescale_flg;

    private void Awake()
    {
        this.GetComponent<CanvasScaler>().referenceResolution = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;
    }

    private void Update()
    {
        if (this.rescale_flg || !(this.GetComponent<CanvasScaler>().referenceResolution == GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution))
            return;
        this.rescale_flg = true;
        this.GetComponent<CanvasGroup>().alpha = 1f;
    }

    public void closeBtnDw()
    {
        Object.Destroy((Object)GameObject.Find("poster_panel"));
        if ((bool)(Object)GameObject.Find("poster_app"))
            Object.Destroy((Object)GameObject.Find("poster_app"));
        if ((bool)(Object)GameObject.Find("poster_use"))
            Object.Destroy((Object)GameObject.Find("poster_use"));
        if ((bool)(Object)GameObject.Find("poster_setting"))
            Object.Destroy((Object)GameObject.Find("poster_setting"));
        if ((bool)(Object)GameObject.Find("poster_sitelink"))
            Object.Destroy((Object)GameObject.Find("poster_sitelink"));
        Object.Destroy((Object)this.gameObject);
    }

    public void changeLotatePos(string LOTATESTR)
    {
    }
}
