/*
 * Acts as a collectible key. When the Player enters its trigger, it plays a sound, hides its own
 * sprite, collider and animator, and shows a UI image at the key's screen position. Update then
 * eases that image toward keyPlacerPos.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyScript : MonoBehaviour
{
    public Transform keyPlacerPos;
    public GameObject controlCanvas;
    public Image keyImage;
    bool move;
    Audio audioComponent;

    // Use this for initialization
    private void Awake()
    {
        audioComponent = GameObject.Find("GameManager").GetComponent<Audio>();
    }
    void Start()
    {
        move = false;      
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            keyImage.transform.position = Vector3.Lerp(keyImage.transform.position, keyPlacerPos.position, 2 * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("Player"))
        {
            audioComponent.keyCollectSound();
            // The key's world position is converted to screen pixels so the image starts where the
            // key was seen.
            Vector3 keyPos = Camera.main.WorldToScreenPoint(this.transform.position);
            this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            this.gameObject.GetComponent<Animator>().enabled = false;
            keyImage.gameObject.SetActive(true);
            keyImage.transform.position = keyPos;

            move = true;
            Invoke("DisableMe", 1.7f);
        }
    }

    void DisableMe()
    {
        // Deactivating also stops Update, so the image's glide ends after 1.7 seconds wherever it
        // is.
        this.gameObject.SetActive(false);
    }
}
