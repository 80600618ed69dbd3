using System.Collections.Generic;
using UnityEngine;

public class Scenery3D {

	public string modelName;
	public GameObject model;

	/// <summary>
	/// (-1,-1,-1) marks "not computed yet". A real result equal to it is recomputed on every call.
	/// </summary>
	private Vector3 centerOfModel = new Vector3( -1, -1, -1 );
	private Vector3 modelScale = new Vector3( -1, -1, -1 );

	public Scenery3D( string _modelName ) {
		modelName = _modelName;
	}
	
	public string getModelName()
	{
		return modelName;
	}

	//returns the center of all mesh vertices
	//in the model, computed once and cached
	public Vector3 getCenterOfModel () 
	{
		if (centerOfModel.x == -1 && 
			centerOfModel.y == -1 && 
			centerOfModel.z == -1) { 
			
			float total_x = 0f;
			float total_y = 0f;
			float total_z = 0f;
			List<Vector3> verts = new List<Vector3>();
			GameObject themodel = getModel();
			verts = recursivelyFindMeshVerts( themodel, verts );
			
			foreach (Vector3 v in verts)
			{
				total_x += v.x;
				total_y += v.y;
				total_z += v.z;
			}
			
			// With no vertices each component is NaN, and NaN never equals -1, so that result
			// stays cached.
			centerOfModel = 
			new Vector3( total_x/verts.Count, total_y/verts.Count, 
			total_z/verts.Count );
			return centerOfModel;
		} else {
			return centerOfModel;
		}


	}

	//returns the verts of a model
	//and all its child models
	//Note the model must have a mesh filter 
	//component for this to work!!!
	public List<Vector3> recursivelyFindMeshVerts
	( GameObject themodel, List<Vector3> verts )
	{	
		//Let's see if it is the model itself
		foreach (Object obj in themodel.GetComponentsInChildren(typeof(MeshFilter), true)) 
		{
			//see if this is a child model
			MeshFilter _meshfilter = (MeshFilter) obj;

			//Queue the model's child verts
			foreach (Vector3 pos in _meshfilter.sharedMesh.vertices)
			{
				verts.Add( pos );
			}
		}

		return verts;
	}

	public Vector3 getModelScaleFactor () 
	{
		if (modelScale.x == -1 && 
			modelScale.y == -1 && 
			modelScale.z == -1) { 

			//axis aligned bounding box (AABB)
			//minimum x, y, and z
			float aabb_min_x = 10000f;
			float aabb_max_x = -10000f;
			float aabb_min_y = 10000f;
			float aabb_max_y = -10000f;
			float aabb_min_z = 10000f;
			float aabb_max_z = -10000f;
	
			List<Vector3> verts = new List<Vector3>();
			GameObject themodel = getModel();
			verts = recursivelyFindMeshVerts( themodel, verts );
	
			foreach (Vector3 v in verts)
			{
				if (v.x<aabb_min_x)
					aabb_min_x = v.x;
				if (v.x>aabb_max_x)
					aabb_max_x = v.x;
				
				if (v.y<aabb_min_y)
					aabb_min_y = v.y;
				if (v.y>aabb_max_y)
					aabb_max_y = v.y;
				
				if (v.z<aabb_min_z)
					aabb_min_z = v.z;
				if (v.z>aabb_max_z)
					aabb_max_z = v.z;
			}
			
			Debug.Log(aabb_max_x+","+aabb_min_x+";"+aabb_max_y+","+aabb_min_y+";"+aabb_max_z+","+aabb_min_z+";");
			
			// Each axis keeps its own extent. For example, a height of 2 gives a y factor of 0.5.
			modelScale = new Vector3(1f/(aabb_max_x-aabb_min_x),1f/(aabb_max_y-aabb_min_y),1f/(aabb_max_z-aabb_min_z));
			return modelScale;
		} else {
			return modelScale;
		}
	}

	public GameObject getModel () {
		// Loaded lazily. A failed load stays null and is retried on the next call.
		if (model == null) {
			model = ( GameObject ) Resources.LoadAssetAtPath
			( modelName, typeof( GameObject ) );
		}
		return model;
	}

}
