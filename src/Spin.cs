/*
 * Turns its object about its own up axis at 100 degrees per second.
 */
using UnityEngine;

public class Spin : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
		transform.Rotate( Vector3.up * Time.deltaTime * 100);
	}
}
