/*
 * Reassigns this particle system's renderer to the "BG" sorting layer every frame.
 */
using UnityEngine;

public class SortParticleSys : MonoBehaviour {

	void Update () {
		GetComponent<ParticleSystem> ().GetComponent<Renderer>().sortingLayerName = "BG";
	}
}
