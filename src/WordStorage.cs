/*
 * Runs a round: it loads the word list for the chosen level, shows a random word and reads the
 * device tilt. Face down held briefly scores the word as correct, face up scores it as a pass, and
 * a return to upright shows the next word. Each word played goes into the static finalList, with 1
 * or 0 in answerArray, for Result to show. compareArray holds the indices already used, so no word
 * repeats until every word has come up. When CountdownTimer sets timerReps to 0, the word on
 * screen is logged and timerReps goes to 2.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class WordStorage : MonoBehaviour
{
    
    public GameObject uiCorrect;
    public GameObject uiWrong;
    public GameObject uiText;

    StringReader reader;
    FileInfo theSourceFile;

    string type, line;

    /// <summary>
    /// stringArray holds the non-empty lines of the chosen text; compareArray is the same length
    /// and holds used indices, with -1 in free slots.
    /// </summary>
    public static string[] stringArray;
    public static int[] compareArray;
    /// <summary>
    /// wordIndex is the current word's index in stringArray; counter is the compareArray slot
    /// written last.
    /// </summary>
    int wordIndex;
    int counter;

    string word;

    Color color1 = Color.green,
          color2 = Color.red;
    public Color color3;
    /// <summary>
    /// True while a word is on screen and waiting for an answer; false from the answer until the
    /// return to upright.
    /// </summary>
    bool changeWord = true;


    /// <summary>
    /// Hold timers: a tilt, or the return to upright, must last 0.25 seconds before it counts, so
    /// brief wobbles are ignored. uprightHold starts at 1 so the first return waits a full second.
    /// </summary>
    float uprightHold = 1f;
    static float holdTime = 0.25f;
    float downHold = holdTime;
    float upHold = holdTime;

    public static List<string> finalList = new List<string>();
    public static List<int> answerArray = new List<int>();

    /// <summary>
    /// lines is static and only appended here, so it must be cleared between rounds, as Result and
    /// _GUIManager do, or a new round would add onto the old list.
    /// </summary>
    public static List<string> lines = new List<string>();

    /// <summary>
    /// Maps levels 1 to 30 to a text resource name; any other level leaves type unchanged.
    /// </summary>
    public void readFileAndConvertToArray(int level)
    {
        if (level == 1){
            type = "MakananIndo";
        }
        if (level == 2){
            type = "ArtisIndo";
        }
        if (level == 3){
            type = "MusikIndo";
        }
        if (level == 4){
            type = "BahasaIndonesia";
        }
        if (level == 5){
            type = "TvShow";
        }
        if (level == 6){
            type = "Binatang";
        }    
        if (level == 7){
            type = "KataKerja";
        } 
        if (level == 8){
            type = "Superhero";
        }
        if (level == 9){
            type = "IbuKota";
        }
        if (level == 10){
            type = "Jepang";
        }
        if (level == 11){
            type = "ArtisKorea";
        }
        if (level == 12){
            type = "WisataIndo";
        }
        if (level == 13){
            type = "KataSifat";
        }
        if (level == 14){
            type = "KotaIndo";
        }
        if (level == 15){
            type = "FilmIndonesia";
        }
        if (level == 16){
            type = "Tahun90an";
        }
        if (level == 17){
            type = "WilayahJakarta";
        }
        if (level == 18){
            type = "LandmarkDunia";
        }
        if (level == 19){
            type = "NegaraDunia";
        }
        if (level == 20){
            type = "TvShowKorea";
        }
        if (level == 21){
            type = "AnimePart1";
        }
        if (level == 22){
            type = "AnimePart2";
        }
        if (level == 23){
            type = "Dragon Ball";
        }
        if (level == 24){
            type = "KoreanDrama1";
        }
        if (level == 25){
            type = "KoreanDrama2";
        }
        if (level == 26){
            type = "KoreanDrama3";
        }
        if (level == 27){
            type = "Naruto";
        }
        if (level == 28){
            type = "OnePiece";
        }
        if (level == 29){
            type = "Pokemon";
        }
        if (level == 30){
            type = "StarWars";
        }
        
        // Resources.Load finds a TextAsset with this name under a Resources folder.
        TextAsset txtAsset = (TextAsset)Resources.Load(type, typeof(TextAsset));
        reader = new StringReader(txtAsset.text);

        while ((line = reader.ReadLine()) != null)
        {
            // Only truly empty lines are skipped; a line of spaces is kept as a word.
            if (line != string.Empty)
            {
                lines.Add(line);
            }   
        }
        
        stringArray = lines.ToArray();

        foreach (var entry in stringArray)
        {
            Debug.Log(entry);
        }
    }

    // Use this for initialization
    void Start()
    {
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        uiCorrect.SetActive(false);
        uiWrong.SetActive(false);
        readFileAndConvertToArray(_GUIManager.currentLevel);

        // Every slot starts free at -1, which matches no index, and slot 0 marks the first word as
        // used.
        compareArray = new int[stringArray.Length];
        Array.Fill(compareArray, -1);
        wordIndex = UnityEngine.Random.Range(0, stringArray.Length);
        compareArray[0] = wordIndex;
        counter = 0;

        uiText.GetComponent<Text>().text = stringArray[wordIndex];
        Debug.Log(TextManager.wordDisplay);
    }

    public void correctAnswer()
    {

        // The word stays hidden until Update's upright branch puts up the next one; the camera
        // turns green here and red in wrongAnswer.
        uiText.GetComponent<Text>().text = string.Empty;
        uiCorrect.SetActive(true);
        Debug.Log("correct");
        GetComponent<Camera>().backgroundColor = color1;
    }

    public void wrongAnswer()
    {
        uiText.GetComponent<Text>().text = string.Empty;
        uiWrong.SetActive(true);
        Debug.Log("wrong");
        GetComponent<Camera>().backgroundColor = color2;
    }

    public void stopThere()
    {
        Debug.Log("stop");
        // stopThere and compareint call each other: a new random index is drawn, and compareint
        // calls back whenever that index is already in compareArray. It returns only once an
        // unused index is drawn.
        wordIndex = UnityEngine.Random.Range(0, stringArray.Length);
        compareint();
    }
    public void compareint()
    {
        foreach (int used in compareArray)
        {
            if (wordIndex == used)
            {
                stopThere();
            }
        }
    }

    /// <summary>
    /// Records the word just answered, then picks the next unused word. With 3 words: the start
    /// index sits in slot 0; the first answer makes counter 1 and puts a new word in slot 1; the
    /// second fills slot 2; on the third, counter reaches 3, so the array is reset and counter goes
    /// back to 1.
    /// </summary>
    public void gameplayProcess()
    {
        foreach (int used in compareArray)
        {
            Debug.Log("compare array: " + used);
        }

        finalList.Add(stringArray[wordIndex]);

        counter++;
        // Every word has been used: starts the list over, keeping out only the word just answered.
        if (counter == compareArray.Length)
        {
            Array.Fill(compareArray, -1);
            compareArray[0] = wordIndex;
            counter = 1;
        }
        compareint();
        // The new word is kept in word and shown only when the upright branch in Update runs.
        word = stringArray[wordIndex];
        compareArray[counter] = wordIndex;

        // A false value blocks further tilts from scoring until the device has been upright for
        // the hold time.
        changeWord = false;
    }
    // Update is called once per frame
    void Update()
    {

        // Time ran out: logs the word on screen, if unanswered, as a pass, then sets 2 so
        // CountdownTimer loads the results.
        if(CountdownTimer.timerReps == 0) {
            // changeWord is true only when a word is on screen unanswered; an answered word is
            // already in finalList.
            if(changeWord) {
                finalList.Add(stringArray[wordIndex]);
                answerArray.Add(0);
            }
            CountdownTimer.timerReps = 2;
        } else if(Input.deviceOrientation == DeviceOrientation.FaceDown && changeWord) {
            // downHold only counts down on frames spent face down; any break resets it, so the
            // tilt must be held 0.25 seconds in a row.
            if(downHold <= 0) {
                gameplayProcess();
                correctAnswer();
                // Each scoring branch adds one entry to finalList, inside gameplayProcess, and one
                // to answerArray, which keeps the two lists paired for Result.
                answerArray.Add(1);
                downHold = holdTime;
            } else {
                downHold -= Time.deltaTime;
            }
        } else if(Input.deviceOrientation == DeviceOrientation.FaceUp && changeWord) {
            if(upHold <= 0) {
                gameplayProcess();
                wrongAnswer();
                answerArray.Add(0);
                upHold = holdTime;
            } else {
                upHold -= Time.deltaTime;
            }
        } else if(Input.deviceOrientation != DeviceOrientation.FaceDown && Input.deviceOrientation != DeviceOrientation.FaceUp && !changeWord) {
            if(uprightHold <= 0) {
                GetComponent<Camera>().backgroundColor = color3;
                uiCorrect.SetActive(false);
                uiWrong.SetActive(false);
                // Puts up the word that gameplayProcess picked for the next turn.
                uiText.GetComponent<Text>().text = word;
                changeWord = true;
                uprightHold = holdTime;
            } else {
                uprightHold -= Time.deltaTime;
            }
        } else {
            // Also reached when the device is tilted while changeWord is false, so a hold cannot
            // build up before the next word is shown.
            downHold = holdTime;
            upHold = holdTime;
        }    
    }
}
