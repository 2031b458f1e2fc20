/*
 * Sets which level buttons can be clicked from each world's status saved in PlayerPrefs, once in
 * Start. For each world, buttons 1 through the stored status are enabled and later ones disabled.
 * Index 0 is never touched, and a status of 0 leaves every button from 1 up disabled.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class LevelsUnlocker : MonoBehaviour {
    private int World1LevelState, World2LevelState, World3LevelState, World4LevelState;
    public List<Button> World1LevelList = new List<Button>();

    [Space(2)]
    public List<Button> World2LevelList = new List<Button>();

    [Space(2)]
    public List<Button> World3LevelList = new List<Button>();

    [Space(2)]
    public List<Button> World4LevelList = new List<Button>();

    // Use this for initialization
    private void Start() {
        World1LevelState = PlayerPrefs.GetInt("World1LevelStatus");
        World2LevelState = PlayerPrefs.GetInt("World2LevelStatus");
        World3LevelState = PlayerPrefs.GetInt("World3LevelStatus");
        World4LevelState = PlayerPrefs.GetInt("World4LevelStatus");
        // MAP 1 START
        for (int i = 1; i < World1LevelList.Count; i++) {
            if (i == World1LevelState) {
                // Earlier indices were disabled on earlier passes, and reaching the status index
                // enables it and every index below it. Example: status 3 with six buttons disables
                // 1 and 2, enables 3, 2 and 1, then disables 4 and 5.
                for (int p = World1LevelState; p >= 1; p--) {
                    World1LevelList[p].interactable = true;
                }
            }
            else {
                World1LevelList[i].interactable = false;
            }
        }
        // MAP 2 START
        for (int i = 1; i < World2LevelList.Count; i++) {
            // World 2 compares directly and gives the same result for any status inside the list.
            if (i <= World2LevelState) {
                World2LevelList[i].interactable = true;
            }
            else {
                World2LevelList[i].interactable = false;
            }
        }
        // MAP 3 START
        for (int i = 1; i < World3LevelList.Count; i++) {
            if (i == World3LevelState) {
                for (int p = World3LevelState; p >= 1; p--) {
                    World3LevelList[p].interactable = true;
                }
            }
            else {
                World3LevelList[i].interactable = false;
            }
        }
        // MAP 4 START
        for (int i = 1; i < World4LevelList.Count; i++) {
            if (i == World4LevelState) {
                for (int p = World4LevelState; p >= 1; p--) {
                    World4LevelList[p].interactable = true;
                }
            }
            else {
                World4LevelList[i].interactable = false;
            }
        }
    }
}
