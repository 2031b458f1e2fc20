using UnityEngine;

public class Rotator : MonoBehaviour {

	public float rotateSize = 1f;
	public float timeToRotate = 5f;
    public float rotateSpeed = 5f;

	private float t;
	private float tCycle ;

	// Use this for initialization
	void Start () {
		t = 0;
	
	}
	
	// Update is called once per frame
	void Update () {


			t = Time.time;
			// Starts a new cycle every timeToRotate seconds; rotation runs only in the last
			// rotateSize seconds of each cycle.
			if (t > tCycle)
				tCycle = t + timeToRotate;
			if ((tCycle - t) <= rotateSize) {
				transform.Rotate (0, 0, 180 * Time.deltaTime * rotateSpeed);
			}
	}


}
