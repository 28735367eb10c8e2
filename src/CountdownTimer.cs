/*
 * Counts a timer down each frame, shows the remaining whole seconds and plays a sound each time
 * another second passes, then loads the result scene. The static timerReps is shared with
 * WordStorage: it is 1 while running, becomes 0 when time runs out, WordStorage sets it to 2 after
 * logging the last word, and seeing 2 here loads the scene and resets it to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class CountdownTimer : MonoBehaviour {
   
   private Text text;
   public float timer;
   public float nextTime;
   public static float timerReps = 1;


   void Awake() {

        this.text = GetComponent<Text>();
        // nextTime is the next whole-second mark to react to, for example a timer of 60 gives 59,
        // then 58, and so on.
        nextTime = timer - 1;
    }
   // Update is called once per frame
   void Update () {

        timer -= Time.deltaTime;

        if (timer <= nextTime)
        {
            nextTime -= 1;

            // In the last five seconds the sound loops instead of playing once per second.
            if(timer <= 5)
            {
                this.GetComponent<AudioSource>().loop = true;
            }

            GetComponent<AudioSource>().Play();
            text.text = timer.ToString("F0");
        }

        if(timer <= 0.0f && timerReps == 1) {
            timerReps = 0;
        }

        if(timerReps == 2 && timer <= 0.0f) {
            timerReps = 1;
            SceneManager.LoadScene("Result");
        }

        if(Time.timeScale == 0.0f) {
            GetComponent<AudioSource>().Pause();
        }
    }
}
