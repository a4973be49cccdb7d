/*
 * Copies the main Canvas reference resolution in Awake, then in Update sets the CanvasGroup alpha
 * to 1 once, on the first frame the two resolutions match. closeBtnDw destroys the poster panel,
 * any poster objects that exist, and this object itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class poster_close : MonoBehaviour
{
    private bool rescale_flg;

    private void Awake()
    {
        this.GetComponent<CanvasScaler>().referenceResolution = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;
    }

    private void Update()
    {
        // Until the resolutions match, both canvases are looked up again every frame; once
        // rescale_flg is set, Update returns straight away.
        if (this.rescale_flg || this.GetComponent<CanvasScaler>().referenceResolution != GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution)
            return;
        this.rescale_flg = true;
        this.GetComponent<CanvasGroup>().alpha = 1f;
    }

    public void closeBtnDw()
    {
        // poster_panel is destroyed without a presence check, while the other posters are
        // destroyed only if Find returns them.
        Object.Destroy(GameObject.Find("poster_panel"));
        if (GameObject.Find("poster_app"))
            Object.Destroy(GameObject.Find("poster_app"));
        if (GameObject.Find("poster_use"))
            Object.Destroy(GameObject.Find("poster_use"));
        if (GameObject.Find("poster_setting"))
            Object.Destroy(GameObject.Find("poster_setting"));
        if (GameObject.Find("poster_sitelink"))
            Object.Destroy(GameObject.Find("poster_sitelink"));
        Object.Destroy(this.gameObject);
    }

    public void changeLotatePos(string LOTATESTR)
    {
    }
}
