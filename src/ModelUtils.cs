using UnityEngine; 
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Static helpers that measure every MeshFilter under a model, including inactive children.
/// </summary>
public class ModelUtils {

	//returns the center of all mesh vertices
	//in the model and its children
	public static Vector3 getCenterOfModel (GameObject themodel) 
	{
		Vector3 center;

		float total_x = 0f;
		float total_y = 0f;
		float total_z = 0f;
		List<Vector3> verts = new List<Vector3>();
		verts = recursivelyFindMeshVerts( themodel, verts );

		foreach (Vector3 v in verts)
		{
			total_x += v.x;
			total_y += v.y;
			total_z += v.z;
		}

		// With no vertices the count is 0 and each component is 0/0, which gives NaN.
		center = new Vector3( total_x/verts.Count, total_y/verts.Count, total_z/verts.Count );

		return center;
	}

	//returns the verts of a model
	//and all its child models
	//Note the model must have a mesh filter 
	//component for this to work!!!
	public static List<Vector3> recursivelyFindMeshVerts
	( GameObject themodel, List<Vector3> verts )
	{	
		//Let's see if it is the model itself
		foreach (Object obj in themodel.GetComponentsInChildren(typeof(MeshFilter), true)) 
		{
			//see if this is a child model
			MeshFilter _meshfilter = (MeshFilter) obj;

			//Queue the model's child verts
			foreach (Vector3 pos in _meshfilter.mesh.vertices)
			{
				verts.Add( pos );
			}
		}

		return verts;
	}

	public static Vector3 getModelScaleFactor (GameObject themodel) 
	{
		Vector3 modelScale;

		//axis aligned bounding box (AABB)
		//minimum x, y, and z
		float aabb_min_x = 10000f;
		// The ±10000 starting bounds assume vertex coordinates lie inside that range. With no
		// vertices, every extent comes out as -20000.
		float aabb_max_x = -10000f;
		float aabb_min_y = 10000f;
		float aabb_max_y = -10000f;
		float aabb_min_z = 10000f;
		float aabb_max_z = -10000f;

		List<Vector3> verts = new List<Vector3>();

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

	// The reciprocal of each extent maps the model to one unit. For example, a width of 4 gives
	// 0.25. A flat axis with extent 0 divides by zero.
	modelScale = new Vector3(1f/(aabb_max_x-aabb_min_x),1f/(aabb_max_z-aabb_min_z),1f/(aabb_max_y-aabb_min_y));
		return modelScale;
	}
	
	public static Vector3 getDimOfModel (GameObject themodel) 
	{
		Vector3 modelDim;

		//axis aligned bounding box (AABB)
		//minimum x, y, and z
		float aabb_min_x = 10000f;
		float aabb_max_x = -10000f;
		float aabb_min_y = 10000f;
		float aabb_max_y = -10000f;
		float aabb_min_z = 10000f;
		float aabb_max_z = -10000f;

		List<Vector3> verts = new List<Vector3>();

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
		
		// Raw extents in mesh space. For example, x from -2 to 2 gives 4.
		modelDim = new Vector3(aabb_max_x-aabb_min_x,aabb_max_y-aabb_min_y,aabb_max_z-aabb_min_z);
		return modelDim;
	}

}
