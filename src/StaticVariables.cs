/*
 * Global state kept in static fields, so values last across scene loads until some code resets
 * them. Menus, the tutorial and the star pickup read and write these fields to coordinate.
 */
using UnityEngine;



public class StaticVariables : MonoBehaviour

{

    //CameraStop Stuff

    public static bool isCameraReached;



    //Extra

    public static bool soundStatus = true;

    public static bool musicStatus = true;



    public static bool predictLineStatus = true;



    public static bool isTitleShowed;



    public static int isSettingsDisplayed;

    public static int isWorldDisplayed;

    /// <summary>
    /// Tutorial.Update uses 1 to move the camera to the tutorial and 2 to move it back to the menu,
    /// and resets the value to 0 once each move is done.
    /// </summary>
    public static int isTutorialDisplayed;



    public static int dialogueStatus;



    public static bool disableAnimators;

    public static int totalBirdsRescued;



    //tutorial

    public static bool isTutorialActive;

    public static bool canControl;



    //Star Related

    public static bool starTrigger0;

    /// <summary>
    /// Like starTrigger0, these are raised by UI_StarCollider and cleared by Star after it plays
    /// the sound and fills the slot.
    /// </summary>
    public static bool starTrigger1;

    public static bool starTrigger2;

}
