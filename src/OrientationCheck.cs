/*
 * Keeps the screen awake and locks the screen direction by flag: 1 forces portrait, 2 forces
 * landscape left with every autorotation turned off, and any other value leaves orientation alone.
 */
using UnityEngine;

public class OrientationCheck : MonoBehaviour {

    public int flag;

	// Use this for initialization
	void Start () {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
		if(flag == 1) {
            // With flag 1, autorotateToPortrait is left as it was.
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToPortraitUpsideDown = false;
        } else if(flag == 2) {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToLandscapeRight = false;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToPortrait = false;
        }
	}
}
