/*
 * Moves its object along one of four horizontal directions at speed units per second, starting
 * with a random direction and drawing a new one by chance about once each second.
 */
using UnityEngine;

public class Roam : MonoBehaviour {

	public static int NORTH = 0;
	public static int EAST = 1;
	public static int SOUTH = 2;
	public static int WEST = 3;

	public static Vector3[] DIRECTIONS = new Vector3[]{
		new Vector3( 0, 0, 1),
		new Vector3( 1, 0, 0),
		new Vector3( 0, 0,-1),
		new Vector3(-1, 0, 0) };

	public float change;

	public float speed = 2f;

	public Vector3 CurrentDirection = DIRECTIONS[NORTH];

	void Start () {

		CurrentDirection = DIRECTIONS[Random.Range( 0, DIRECTIONS.Length )];

		GameObject rulesmon = GameObject.Find( "RulesetMonitor" );

		if (rulesmon==null) { return; }
	}

	void Update () {

		//Let's move baby
		transform.position = Vector3.MoveTowards( transform.position, 
			transform.position + CurrentDirection, speed*Time.deltaTime );

		change += Time.deltaTime;
		
		// change counts seconds, and subtracting 1 keeps the remainder; integer Random.Range(0,5)
		// excludes 5, so each second has a 1 in 5 chance of a redraw, which may pick the same
		// direction.
		if (change > 1f) {
			change -= 1.0f;
			if ( Random.Range(0,5) == 0 ) {
				CurrentDirection = DIRECTIONS[Random.Range( 0, DIRECTIONS.Length )];
			}
		}

	}

}
