using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the score that Result counts; starts from 0 each time a Result screen opens.
/// </summary>
public class scoreDisplayManager : MonoBehaviour {

    public static int score;

    // Use this for initialization
    void Start () {

        score = 0;
    }

    // Update is called once per frame
    void Update () {

        GetComponent<Text>().text = score.ToString();
    }
}
