/*
 * Scales an object uniformly so its measured width matches a share of the screen width, on Awake
 * and, unless calulateStartOnly is set, every physics step.
 */
using UnityEngine;

public class XScaleModifayer : MonoBehaviour 
{
    public bool scaleDownOnly;

    public bool calulateStartOnly;
    public float XMaxSize = 10f;
	// Use this for initialization
	void Awake () 
    {
       
       
       Calculate();
		
	}

    void FixedUpdate()
    {
        if (!calulateStartOnly)
        {
           Calculate();
        }
    }

    public void Calculate()
    {
        Rect initialBounds = PreviewScreenUtil.getObjectBounds(gameObject);
        // XMaxSize is a percent of screen width: 1000 px and 10 give 100 px, so a 50 px wide
        // object is scaled by 2.
        float targetWidthInPixels = (Screen.width / 100f) * XMaxSize;
        if (initialBounds.width < targetWidthInPixels && scaleDownOnly)
        {
            return;
        }
        var rescale = targetWidthInPixels / initialBounds.width;
        transform.localScale = transform.localScale * rescale;
    }
}
