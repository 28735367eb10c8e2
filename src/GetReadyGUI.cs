/*
 * Waits until the device is held neither face up nor face down, then shows "GET READY" for two
 * seconds, playing the sound once, then counts down from 3 and loads the game scene. The phase
 * field orders the steps: 0 is the get-ready message, 1 the countdown and 2 the pending load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class GetReadyGUI : MonoBehaviour {

    public AudioSource getreadyFX;
    private int phase;
    private Text text;
    private bool canSound;
    private float timer;
    private float nexttime = 2;
    private bool readyGame;

    void Awake() {
       
        text = GetComponent<Text>();
        timer = 2;
    }

    // Use this for initialization
    void Start () {

        canSound = true;
        readyGame = false;
        text.text = "Place on your Forehead";
    }
	
	// Update is called once per frame
	void Update () {

        if(readyGame) {

            if(timer > 0 && phase == 0) {

                if(canSound) {
                    getreadyFX.Play();
                    canSound = false;
                }

                text.text = "GET READY";
                timer -= Time.deltaTime;
            }

            // Switching phase and resetting timer to 3 happens once, the frame the two-second
            // message runs out.
            if(timer <= 0 && phase == 0) {
                phase = 1;
                timer = 3;
                nexttime = timer - 1;
            }

            if(timer > 0 && phase == 1) {
                timer -= Time.deltaTime;
                // F0 rounds, so the text reads 3 until 2.5, then 2 until 1.5, then 1 until the
                // load at 1.
                text.text = timer.ToString("F0");
            }

            if(timer <= 1 && phase == 1) {
                // Phase 2 matches no branch, so nothing runs again while the scene load is
                // pending.
                phase = 2;
                SceneManager.LoadScene("Game01");
            }

        } else {

            // Any orientation that is not face up or face down counts as ready, Unknown included.
            if(Input.deviceOrientation != DeviceOrientation.FaceDown && Input.deviceOrientation != DeviceOrientation.FaceUp) {
                readyGame = true;
            }
        }

        


    }
}
