using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the list scrolled to the bottom.
/// </summary>
public class ScrollREct : MonoBehaviour {

    public ScrollRect scrollRectEdit;

    // Use this for initialization
    void Start () {

        scrollRectEdit.verticalNormalizedPosition = 0;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
