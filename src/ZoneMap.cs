/*
 * Grid of zone indices with a score.
 */
using UnityEngine;

public class ZoneMap {

	public int[,] map;
	public float score;

	public int numZones;

	public ZoneMap(int w, int h, int numZones) {
		map = new int[w,h];
		this.numZones = numZones;

	}

	/// <summary>
	/// Writes a fresh same-sized copy of the grid and numZones into _zmap, leaving its score
	/// unchanged.
	/// </summary>
	public void copy(ZoneMap _zmap) {

		_zmap.map = new int[map.GetLength(0),map.GetLength(1)];
		_zmap.numZones = numZones;

		for (int i = 0; i < map.GetLength(0); i++) {
			for (int j = 0; j < map.GetLength(1); j++) {
				_zmap.map[i,j] = map[i,j];
			}
		}

	}
}
