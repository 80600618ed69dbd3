using UnityEngine;

public class Tile {

	public static int TILE_WIDTH = 10;
	public static int TILE_HEIGHT = 10;
	
	/// <summary>
	/// Fixed 10 by 10 grid, sized from the static constants when the tile is created.
	/// </summary>
	public int[,] grid = new int[TILE_WIDTH,TILE_HEIGHT];
	public int id;

	//this copies this exact tile to a tile
	//with the same exact values
	public Tile copyTile() {
		Tile tile = new Tile();

		for (int i = 0; i < grid.GetLength(0); i++) {
			for (int j = 0; j < grid.GetLength(1); j++) {
				tile.grid[i,j] = grid[i,j];
			}
		}

		tile.id = id;
		
		return tile;
		
	}
}
