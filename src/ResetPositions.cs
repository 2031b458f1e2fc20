using UnityEngine;

/// <summary>
/// Holds a start position that nothing in this class sets.
/// </summary>
public class ResetPositions : MonoBehaviour {

	Vector3 startPos;
	// Use this for initialization
	void Start () {
	
	}
}
