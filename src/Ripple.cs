using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grows from zero scale and fades to transparent, then destroys its own GameObject.
/// </summary>
public class Ripple : MonoBehaviour 
{
	#region Variables (Public)
	public float Speed;
	public float MaxSize;

	public Color StartColor;
	public Color EndColor;

	#endregion


	#region Methods (Private)
	void Start () 
	{
		//Set default scale to 0
		transform.localScale = new Vector3(0,0,0);

		//Set the color to the start color
		GetComponent<Image>().color = new Color(StartColor.r, StartColor.g, StartColor.b, 1);
	}

	// Update is called once per frame
	void Update ()
	{
		//Scale up Ripple by Time.deltaTime * speed
		transform.localScale = Vector3.Lerp (transform.localScale, new Vector3(MaxSize,MaxSize,MaxSize), Time.deltaTime * Speed);

		//Change the alpha of the ripple over time
		GetComponent<Image>().color = Color.Lerp (GetComponent<Image>().color, new Color(EndColor.r, EndColor.g, EndColor.b,0), Time.deltaTime * Speed);

		//Delete ripple after reaching max size
		if (transform.localScale.x >= MaxSize * 0.995f) 
		{
			Destroy (this.gameObject);
		}
	}

	#endregion
}
