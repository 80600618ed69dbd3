/*
 * Parallel lists that PlacementBuilder.build reads at one shared index per entity kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlacementPlan {

	public List<List<string>> components = new List<List<string>>();
	public List<GameObject> model = new List<GameObject>();

	public List<GameObject> prefabs = new List<GameObject>();

	public List<string> tags = new List<string>();

	public PlacementPlan() {}
}
