/*
 * Plays the level button sound, stores the chosen build index and loads that scene after 0.7
 * seconds of scaled time.
 */
#region

using UnityEngine;
using UnityEngine.SceneManagement;

#endregion

public class LevelSelection : MonoBehaviour {
    private Audio audioComponent;

    private int setlevelNo;

    private void Start() {
        audioComponent = GetComponent<Audio>();
    }

    public void SelectLevel(int levelNo) {
        audioComponent.levelbuttonSound();
        setlevelNo = levelNo;
        Invoke("LoadScene", 0.7f);
    }

    private void LoadScene() {
        SceneManager.LoadScene(setlevelNo);
    }
}
