using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Player start, exit and one list of positions per entity type, indexed like the PlacementPlan
/// lists.
/// </summary>
public class Placement {

	public Vector3 playerStartPos;
	public Vector3 exitPos;
	public List<List<Vector3>> entPlacements = new List<List<Vector3>>();

	public int numEntities;

	public float score;

	public Placement (Vector3 _playerStart, Vector3 _exitPos, int _numEntities) {
		playerStartPos = _playerStart;
		exitPos = _exitPos;
		numEntities = _numEntities;
		
		//create all the lists for each
		//entity to be placed in the maze

		for (int i = 0; i < numEntities; i++) {
			entPlacements.Add( new List<Vector3>() );
		}
	}
	
	//DEEP COPY OF THIS PLACEMENT
	public Placement copy() {
		
		Placement p = new Placement(new Vector3(playerStartPos.x,
		                                        playerStartPos.y,
		                                        playerStartPos.z),
		                            new Vector3(exitPos.x,
			                                    exitPos.y,
			                                    exitPos.z),
		                            numEntities);
		
		// Assumes entPlacements has no more lists than numEntities, because the copy only creates
		// that many.
		for (int i = 0; i < entPlacements.Count; i++) {
			foreach(Vector3 pos in entPlacements[i]) {
				p.entPlacements[i].Add(new Vector3(pos.x, pos.y, pos.z));
			}
		}
		
		return p;
		
	}

	//Returns the total number of entities being placed along with
	//the exit and player start
	public int totalNumEntities () {

		// Starts at 2 for the player and the exit. For example, types holding 2, 0 and 1 positions
		// give 5.
		int total = 2;
		foreach (List<Vector3> list in entPlacements) {
			total = total + list.Count; 
		}
		return total;
	}
}
