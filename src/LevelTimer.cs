/*
 * Ticks a counter once every 2.5 seconds of scaled time from Start and shows it as minutes and
 * two-digit seconds, so 75 shows as 1:15.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTimer : MonoBehaviour {
    public int timer;

    [Space(3)]
    public Text timerText;

    private void Start() {
        Timer();
    }

    private void Timer() {
        timer++;
        int _minutes = Mathf.FloorToInt(timer/60F);
        int _seconds = Mathf.FloorToInt(timer - _minutes*60);

        timerText.text = string.Format("{0:0}:{1:00}", _minutes, _seconds);
        Invoke("Timer", 2.5f);
    }
}
