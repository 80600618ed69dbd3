/*
 * Bundles a zone's textures, scenery name, loaded Scenery3D and sound name; copy shares the
 * textures and leaves final_scenery unset.
 */
using UnityEngine;

public class Zone {

	public Texture2D floorTexture;
	public Texture2D wallTexture;

	public string scenery;
	public Scenery3D final_scenery;

	public string sfx;

	public Zone copy() {
		Zone z = new Zone();
		z.floorTexture = floorTexture;
		z.wallTexture = wallTexture;
		z.sfx = sfx;
		z.scenery = scenery;
		return z;
	}

}
