/*
 * Scrolls cloudsObject left by movingSpeed each frame while its local x is at least endPosition;
 * below that, startPosition is added to x to jump it back. Steps are per frame, not per second.
 */
using UnityEngine;

public class CloudsLoop : MonoBehaviour {

	public Transform cloudsObject;
	public float endPosition;
	public float startPosition;
	public float movingSpeed;

	// Update is called once per frame
	void Update () {

		if (cloudsObject.transform.localPosition.x >= endPosition) {
			cloudsObject.localPosition = new Vector3 (cloudsObject.localPosition.x - movingSpeed, cloudsObject.localPosition.y, cloudsObject.localPosition.z);
		} else {
			cloudsObject.localPosition = new Vector3 (cloudsObject.localPosition.x + startPosition, cloudsObject.localPosition.y, cloudsObject.localPosition.z);
		}
	}
}
