/*
 * Turns a Placement into scene objects: the player and exit prefabs, then for each entity list i
 * an instance of plan.prefabs[i] holding a copy of plan.model[i], tagged with plan.tags[i] and
 * given the components named in plan.components[i]. Placement x and z are doubled to give world
 * positions, while y is kept. Each child model is scaled by the reciprocal of the x extent, and
 * any trigger box or sphere collider is sized from the model's dimensions.
 */
using UnityEngine;

public class PlacementBuilder : MonoBehaviour {

	public GameObject vanillaPickup;
	public GameObject vanillaEnemy;

	public GameObject vanillaPickupModel;
	public GameObject vanillaEnemyModel;

	public GameObject exitPrefab;
	public GameObject playerPrefab;

	public PlacementBuilder () {}

	public void build (Placement p, PlacementPlan plan) {

		//create the player

		Vector3 playerLocInGridSpace = new Vector3 (p.playerStartPos.x * 2, p.playerStartPos.y, p.playerStartPos.z * 2);

		GameObject player = (GameObject) Instantiate (playerPrefab);
		// Grid cells are two world units apart, so a start of (3, 0, 4) lands at (6, 0, 8).
		player.transform.position = playerLocInGridSpace;
		player.tag = "Player";

		//create the exit

		Vector3 exitLocInGridSpace = new Vector3 (p.exitPos.x * 2, p.exitPos.y, p.exitPos.z * 2);
		GameObject exit = (GameObject) Instantiate (exitPrefab);
		exit.transform.position = exitLocInGridSpace;
		exit.tag = "Exit";

		//create something

		for(int i = 0; i < p.entPlacements.Count;i++) {
			foreach(Vector3 pos in p.entPlacements[i]) {

				GameObject theThing;
			    // Index i ties this entity list to the plan's prefab, model, tag and component
			    // lists, so each plan list needs at least entPlacements.Count entries.
			    theThing = (GameObject) Instantiate(plan.prefabs[i]);

				Debug.Log (theThing);
				Debug.Log (plan.model);

				GameObject specificModel = (GameObject) Instantiate
				( plan.model[ i ] );

				Debug.Log (specificModel);

				// Parenting before zeroing localPosition puts the model at the parent's origin, so
				// it follows the position set on theThing below.
				specificModel.transform.parent = theThing.transform;
				specificModel.transform.position = Vector3.zero;
				specificModel.transform.localPosition = Vector3.zero;

                theThing.transform.position = new Vector3(pos.x*2, pos.y, pos.z*2);

				theThing.tag = plan.tags[i];

				// Vertices are gathered from theThing and all its children, the new model
				// included; the x of the result is the reciprocal of the x extent, e.g. 4 units
				// wide gives 0.25.
				Vector3 modelScale = ModelUtils.getModelScaleFactor( theThing );
				Vector3 modelDim = ModelUtils.getDimOfModel( specificModel );
				Vector3 modelCenter = ModelUtils.getCenterOfModel( specificModel );


                // Only the x factor is used on every axis, so the model keeps its proportions
                // while its width becomes about one unit.
                specificModel.transform.localScale = new Vector3(modelScale.x, modelScale.x, modelScale.x);


				// Components are added after scaling, so the collider lookups below see any
				// collider they create.
				foreach(string component in plan.components[i]) {
					theThing.AddComponent(component);
				}

				//If it has a box collider, let's set
				//the box collider scale and position
				BoxCollider boxcollider = (BoxCollider) 
				theThing.GetComponent("BoxCollider");

				if (boxcollider != null && boxcollider.isTrigger) 
				{
					// Sizes use modelDim, measured before scaling, times modelScale.x, plus a 10%
					// margin; e.g. height 2 at scale 0.5 gives center y 0.5 and box height 1.1.
					boxcollider.center = new Vector3( 0f, modelDim.y*modelScale.x/2, 0f );
					boxcollider.size = new Vector3( 1.1f*(modelDim.x*modelScale.x), 
					1.1f*(modelDim.y*modelScale.x), 1.1f*(modelDim.z*modelScale.x) );
				}

				SphereCollider spherecollider = (SphereCollider) 
				theThing.GetComponent("SphereCollider");

				if (spherecollider != null && spherecollider.isTrigger) 
				{
                    spherecollider.center = new Vector3(0f, modelDim.y * modelScale.x / 2, 0f);
					// The radius is the largest scaled full extent plus 10%, not half of it, so
					// the sphere reaches past the model on every axis.
					spherecollider.radius = Mathf.Max( Mathf.Max( 1.1f*(modelDim.x*modelScale.x), 
					1.1f*(modelDim.y*modelScale.x)), 1.1f*(modelDim.z*modelScale.x));
				}
			}
		}
	}
}
