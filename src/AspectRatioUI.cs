/*
 * Raises the UIRoot manual height on screens narrower than 16:10; for example, 4:3 with height 720
 * becomes 720 / 1.333 * 1.6 = 864.
 */
using UnityEngine;

public class AspectRatioUI : MonoBehaviour {
	
	void Start()
	{
		float w = Screen.width; 
   		float h = Screen.height;			
		float ratio;
		ratio = w/h;
		
		Debug.Log("Ratio = "+ratio );
		if( ratio < 1.6f )
			GetComponent<UIRoot>().manualHeight = (int)(GetComponent<UIRoot>().manualHeight / ratio * 1.6f);
	}
	
	void Update () {
		
	}
}
