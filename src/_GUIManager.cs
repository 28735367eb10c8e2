/*
 * Handles the menu buttons: pause and resume through Time.timeScale, choosing a category, playing
 * again, moving between menus and quitting. The level is kept in the static currentLevel, which
 * WordStorage reads, and also in PlayerPrefs under "CurrentLevel", which playAgain reads.
 * playAgain and backToMenu clear WordStorage's static lists and arrays so the next round starts
 * empty.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class _GUIManager : MonoBehaviour{

    public static int currentLevel;

    public void pauseTheGame(int toPauseOrNotToPause){
        // 1 pauses and 2 resumes; other values leave timeScale as it is. At 0, deltaTime-based
        // timers stop, and CountdownTimer pauses its audio.
        if(toPauseOrNotToPause == 1){
            Time.timeScale = 0.0f;
        } else if(toPauseOrNotToPause == 2){
            Time.timeScale = 1.0f;
        }
    }

    public void categoryButtonPressed(int level){

        // The load happens at the end of the frame, so setting currentLevel after the call still takes
        // effect.
        SceneManager.LoadScene("GetReady");

        currentLevel = level;
        // Saved so that playAgain can restore the level through PlayerPrefs.
        PlayerPrefs.SetInt("CurrentLevel", level);
    }

    public void playAgain()
    {

        WordStorage.answerArray.Clear();
        WordStorage.finalList.Clear();
        WordStorage.lines.Clear();

        // Both arrays must exist, meaning WordStorage.Start has run, because Array.Clear throws on
        // null. WordStorage.Start builds new arrays anyway.
        System.Array.Clear(WordStorage.compareArray, 0, WordStorage.compareArray.Length);
        System.Array.Clear(WordStorage.stringArray, 0, WordStorage.stringArray.Length);

        // GetInt gives 0 if no level was ever saved.
        currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        SceneManager.LoadScene("GetReady");
    }

    public void skipTutorialMenu(int target){

        if(target == 1) {
            SceneManager.LoadScene("Start Menu");
        }
        if(target == 2) {
            SceneManager.LoadScene("Tutorial");
        }
    }

    public void exitMenu() {

        Debug.Log("Exit");
        
        // Quits only on Android; on other platforms the button just logs.
        if(Application.platform == RuntimePlatform.Android) {
            Application.Quit();
        }
    }

    public void backToMenu()
    {
        
        WordStorage.answerArray.Clear();
        WordStorage.finalList.Clear();
        WordStorage.lines.Clear();

        System.Array.Clear(WordStorage.compareArray, 0, WordStorage.compareArray.Length);
        System.Array.Clear(WordStorage.stringArray, 0, WordStorage.stringArray.Length);

        int randomize = UnityEngine.Random.Range(0, 11);

        SceneManager.LoadScene("Start Menu");

    }
}
