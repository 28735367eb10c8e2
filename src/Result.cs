/*
 * Lists the words played, one every 0.1 seconds after a one-second delay, drawing correct words in
 * white and passed ones in black, and counting correct words into scoreDisplayManager.score. Once
 * every word is shown, it clears WordStorage's static lists and arrays a single time, guarded by
 * end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Result : MonoBehaviour {

    public GameObject resultDisplay;
    public GameObject resultSpawn;

    public Font helsinkiFont;

    private Vector3 newPosition;
    public bool row1 = true;

    private int x;
    public RectTransform canvasParent;

    private static float wordGap = 50;
    private static int maximumWord = 400;

    private float timer;
    private bool end;

    private int score;

    public static string[] playedWords;

    private int i;

    // Use this for initialization
    void Start () {

        timer = 1;
        i = 0;

        // A copy is taken because WordStorage.finalList is cleared once the listing ends.
        playedWords = WordStorage.finalList.ToArray();
        score = 0;
        end = false;
        x = 0;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
	// Update is called once per frame
	void Update () {

        Debug.Log(resultSpawn.transform.position.y);

        if(timer > 0) {
            timer -= Time.deltaTime;
        }

        if(timer <= 0 && i < playedWords.Length) {
            
            GameObject clone = Instantiate(resultDisplay);
            clone.GetComponent<Text>().text = playedWords[i];
            clone.transform.SetParent(canvasParent.transform, false);

            // answerArray[i] belongs to playedWords[i]: WordStorage adds one entry to each list
            // for every word it records.
            if(WordStorage.answerArray[i] == 1) {
                clone.GetComponent<Text>().color = Color.white;
                score++;
                scoreDisplayManager.score = score;
            } else if(WordStorage.answerArray[i] == 0) {
                clone.GetComponent<Text>().color = Color.black;
            }

            i++;
            // The next word waits 0.1 seconds, so a list of 20 words takes about two seconds after
            // the first delay.
            timer = 0.1f;
        }

        if(timer <= 0 && i >= playedWords.Length && !end) {
            
            WordStorage.answerArray.Clear();
            WordStorage.finalList.Clear();
            WordStorage.lines.Clear();

            // Array.Clear empties the entries but keeps the length, so i stays at or past
            // playedWords.Length and no more words are spawned.
            System.Array.Clear(playedWords, 0, playedWords.Length);
            System.Array.Clear(WordStorage.compareArray, 0, WordStorage.compareArray.Length);
            System.Array.Clear(WordStorage.stringArray, 0, WordStorage.stringArray.Length);

            // end keeps the clearing to one frame, since the condition above otherwise stays true.
            end = true;
        }
        
    }
}
