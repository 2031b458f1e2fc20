/*
 * A collectible star that bobs in place and, when the player touches it, hides itself and sends
 * one of three UI star images from its on-screen position toward a matching slot. The static
 * starNo is shared by every Star in the scene and picks the image and slot pair for the next
 * pickup, so the first pickup uses slot 0, the second slot 1 and the third slot 2. The
 * StaticVariables.starTrigger flags are set by UI_StarCollider. Each Star polls them every frame
 * to play a sound, hide the flying image and swap the slot outline to the filled sprite.
 */
using UnityEngine;

using UnityEngine.UI;

public class Star : MonoBehaviour

{
    /// <summary>
    /// Static, so all stars share one count. Every Star's Start resets it to -1, which means the
    /// first pickup in a scene increments it to 0.
    /// </summary>
    static int starNo;

    /// <summary>
    /// Set on any pickup and never cleared here. It only gates the movement block, and move0 to
    /// move2 choose which image actually moves.
    /// </summary>
    private bool move;



    /// <summary>
    /// Update checks move0, move1 and move2 in that order and moves only the first one that is
    /// true. The matching starTrigger clears each flag.
    /// </summary>
    public bool move0;

    public bool move1;

    public bool move2;

    public Transform starPlacerPos0;

    public Transform starPlacerPos1;

    public Transform starPlacerPos2;

    [Space(2f)]

    public Image starImage0;

    public Image starImage1;

    public Image starImage2;

    [Space(2f)]

    public Image starBoundry0;

    public Image starBoundry1;

    public Image starBoundry2;

    [Space(2f)]

    public Sprite finalStar;



    /// <summary>
    /// Located by object name in Awake. Every sound call in this class goes through it.
    /// </summary>
    Audio audioComponent;





    [Space(2f)]
    public GameObject starCollectEffect;



    [Space(2f)]
    public float speed = 3f;



    public float height = 0.003f;







    void Awake()

    {
        // GameObject.Find returns null when no object is named "GameManager", so a scene without
        // one would make this line throw.
        audioComponent = GameObject.Find("GameManager").GetComponent<Audio>();

    }



    void Start()

    {
        move = false;

        starNo = -1;

    }



    void Update()

    {
        // Pausing freezes only the bobbing. The flying UI images and trigger handling below still
        // run.
        if (!PauseGame.isPaused)
        {
            // The offset is added to the current y each frame rather than to a fixed base. With
            // height 0.003, each frame shifts the star by at most 0.003 units, and the total swing
            // depends on the frame rate.
            float newY = Mathf.Sin(Time.time * speed) * height;

            transform.position = new Vector3(transform.position.x, transform.position.y + newY, transform.position.z);
        }



        if (move)

        {
            if (move0)
            {
                // A factor of 2 * deltaTime closes a fixed fraction of the remaining gap each
                // frame, about 3.3% at 60 fps. The image eases in and only reaches the slot in the
                // limit.
                starImage0.transform.position = Vector3.Lerp(starImage0.transform.position, starPlacerPos0.position, 2f * Time.deltaTime);
            }
            else if (move1)
            {
                starImage1.transform.position = Vector3.Lerp(starImage1.transform.position, starPlacerPos1.position, 2f * Time.deltaTime);
            }
            else if (move2)
            {
                starImage2.transform.position = Vector3.Lerp(starImage2.transform.position, starPlacerPos2.position, 2f * Time.deltaTime);
            }
        }


        if (StaticVariables.starTrigger0)

        {

            audioComponent.firstStarSound();

            // Every Star instance polls the same static flag. Whichever runs first handles the
            // trigger and clears it, so the sound and sprite swap happen once per trigger.
            StaticVariables.starTrigger0 = false;

            //fillstar

            starImage0.gameObject.SetActive(false);

            move0 = false;

            // overrideSprite changes what the Image draws without touching its sprite field.
            starBoundry0.GetComponent<Image>().overrideSprite = finalStar;

        }



        if (StaticVariables.starTrigger1)

        {

            audioComponent.SecondStarSound();

            StaticVariables.starTrigger1 = false;

            //fillstar
            starImage1.gameObject.SetActive(false);

            move1 = false;

            starBoundry1.GetComponent<Image>().overrideSprite = finalStar;

        }

        if (StaticVariables.starTrigger2)

        {

            audioComponent.ThirdStarSound();

            StaticVariables.starTrigger2 = false;

            //fillstar

            starImage2.gameObject.SetActive(false);

            move2 = false;

            starBoundry2.GetComponent<Image>().overrideSprite = finalStar;

        }



    }





    void OnTriggerEnter2D(Collider2D col)

    {

        if (col.tag.Equals("Player"))

        {

            audioComponent.keyCollectSound();



            // After three pickups starNo passes 2. Any further pickup still counts in
            // collectedStars but launches no image.
            starNo++;

            LevelComplete.collectedStars++;

            // Converted to screen coordinates because the flying images are UI elements positioned
            // in screen space.
            Vector3 starPos = Camera.main.WorldToScreenPoint(transform.position);



            //star disable

            GetComponent<SpriteRenderer>().enabled = false;



            // Disabling the collider stops the same star from being collected twice.
            GetComponent<BoxCollider2D>().enabled = false;



            if (starNo == 0)
            {
                starImage0.gameObject.SetActive(true);
                starImage0.transform.position = starPos;
                move0 = true;
            }
            else if (starNo == 1)
            {
                starImage1.gameObject.SetActive(true);
                starImage1.transform.position = starPos;
                move1 = true;
            }
            else if (starNo == 2)
            {
                starImage2.gameObject.SetActive(true);
                starImage2.transform.position = starPos;
                move2 = true;
            }

            // Set even when starNo is past 2, in which case no image moves.
            move = true;

        }

        // The effect spawns at the player's position and rotation, not the star's.
        if (col.tag.Equals("Player"))
        {
            Instantiate(starCollectEffect, col.transform.position, col.transform.rotation);
        }

    }

}
