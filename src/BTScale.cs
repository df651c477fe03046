/*
 * Every frame, sizes this element at its design size times one uniform factor that fits a 1032 by
 * 600 reference into the parent rect.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {
	public RectTransform parentsize;
	public float realwidth;
	public float realheight;
	
    void Update () {
		float scaleW = parentsize.rect.width/1032.0f;
		float scaleH = parentsize.rect.height/600.0f;
		float scale=0.0f;
		// The smaller ratio wins: a 2064 by 900 parent gives 2 and 1.5, so the scale is 1.5.
		if(scaleW<scaleH)scale = scaleW;
		else scale = scaleH;


		
		gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth*scale, realheight*scale);
    }
}
