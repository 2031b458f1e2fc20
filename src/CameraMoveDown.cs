/*
 * On first entry, glides the main camera down to a fixed menu position, then shows the title and
 * the menu character and starts the background music. StaticVariables.isCameraReached stops later
 * loads from repeating the glide and places the camera at its end point at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraMoveDown : MonoBehaviour
{
    private Vector3 savedDestPosition;
    public BGMusic bgMusicComponent;
    public GameObject mmCharacter;
    public Transform mainCam;
    public Transform destinationPoint;
    [Space(2)]
    public float moveSpeed = 0.5f;

    // Use this for initialization
    void Start()
    {
        // x and z are fixed; only the y of destinationPoint is used.
        savedDestPosition = new Vector3(-58.0f, destinationPoint.transform.position.y, -11.0f);

        if (StaticVariables.isCameraReached)
        {
            mainCam.position = new Vector3(-58.0f, -0.0501f, -11.0f);
            GetComponent<ShowTitle>().showTitle();
            mmCharacter.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!StaticVariables.isCameraReached)
        {
            mainCam.position = Vector3.Lerp(mainCam.position, savedDestPosition, moveSpeed * Time.deltaTime);
            // Lerp gets closer to the target without ever reaching it, so arrival is taken as y
            // below -0.05. This needs the destination y to be under that value.
            if (mainCam.position.y < -0.05f)
            {
                StaticVariables.isCameraReached = true;
                GetComponent<ShowTitle>().showTitle();
                mmCharacter.SetActive(true);
                bgMusicComponent.mainmenuBackgroundMusic();
            }
        }
    }
}
