/*
 * Checks the level's parts by building objects in the stub's memory scene and reading back
 * positions, components and measures. The constructor clears the scene, so no test sees objects
 * left by another. The builder test fits models and colliders to a two-vertex box. The measuring
 * tests work on hand-made or file-loaded meshes. The roaming and spinning tests drive behaviours
 * through whole frames. The data tests check that copies of placements, tiles, zones and zone maps
 * stand apart from their sources.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The level's jobs: building, models, scenery, sounds, roaming, spinning and the level data.
public class LevelTests
{
	/// <summary>
	/// With no sceneBuilder set, the queued load only clears GameObject.all at the end of this
	/// frame, so each test starts from an empty scene.
	/// </summary>
	public LevelTests()
	{
		Application.sceneBuilder = null;
		Application.LoadLevel(0);
		Application.RunFrame();
	}

	static GameObject model(params Vector3[] vertices)
	{
		GameObject go = new GameObject("Model");
		((MeshFilter) go.AddComponent("MeshFilter")).mesh = new Mesh { vertices = vertices };
		return go;
	}

	/// <summary>
	/// Compares each axis to four decimal places, so float products such as 500 * 0.02 still match.
	/// </summary>
	static void near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 4);
		Assert.Equal(expected.y, actual.y, 4);
		Assert.Equal(expected.z, actual.z, 4);
	}

	[Fact]
	public void BuildPlacesEachThingWithItsModelTagComponentsAndTriggerCollider()
	{
		PlacementBuilder builder = (PlacementBuilder) new GameObject("Builder").AddComponent("PlacementBuilder");
		builder.playerPrefab = new GameObject("PlayerPrefab");
		builder.exitPrefab = new GameObject("ExitPrefab");
		GameObject pickup = new GameObject("PickupPrefab");
		((SphereCollider) pickup.AddComponent("SphereCollider")).isTrigger = true;
		GameObject enemy = new GameObject("EnemyPrefab");
		((BoxCollider) enemy.AddComponent("BoxCollider")).isTrigger = true;
		GameObject wall = new GameObject("WallPrefab");
		wall.AddComponent("BoxCollider");
		GameObject box = model(new Vector3(0, 0, 0), new Vector3(2, 4, 1));
		PlacementPlan plan = new PlacementPlan();
		plan.prefabs.AddRange(new[] { pickup, enemy, wall });
		plan.model.AddRange(new[] { box, box, box });
		plan.tags.AddRange(new[] { "Pickup", "Enemy", "Wall" });
		plan.components.AddRange(new[] { new List<string> { "Spin" }, new List<string> { "Roam" }, new List<string>() });
		Placement p = new Placement(new Vector3(1, 0, 2), new Vector3(3, 1, 4), 3);
		p.entPlacements[0].Add(new Vector3(5, 0, 6));
		p.entPlacements[1].Add(new Vector3(7, 0, 8));
		p.entPlacements[2].Add(new Vector3(9, 0, 9));

		builder.build(p, plan);

		// The expected positions are the planned ones with x and z doubled and y kept: start (1,
		// 0, 2) gives (2, 0, 4), exit (3, 1, 4) gives (6, 1, 8), and the enemy's (7, 0, 8) gives
		// (14, 0, 16).
		near(new Vector3(2, 0, 4), GameObject.FindGameObjectsWithTag("Player").Single().transform.position);
		near(new Vector3(6, 1, 8), GameObject.FindGameObjectsWithTag("Exit").Single().transform.position);
		GameObject placedPickup = GameObject.FindGameObjectsWithTag("Pickup").Single();
		GameObject placedEnemy = GameObject.FindGameObjectsWithTag("Enemy").Single();
		near(new Vector3(14, 0, 16), placedEnemy.transform.position);
		Assert.NotNull(placedPickup.GetComponent("Spin"));
		Assert.NotNull(placedEnemy.GetComponent("Roam"));
		// The enemy's model is its own copy, made a child of the placed enemy, not the box object
		// that every plan entry shares.
		MeshFilter enemyModel = (MeshFilter) placedEnemy.GetComponentsInChildren(typeof(MeshFilter), true).Single();
		Assert.Same(placedEnemy.transform, enemyModel.transform.parent);
		Assert.NotSame(box, enemyModel.gameObject);
		near(new Vector3(0.5f, 0.5f, 0.5f), enemyModel.transform.localScale);
		BoxCollider boxCollider = (BoxCollider) placedEnemy.GetComponent("BoxCollider");
		// The box model spans (2, 4, 1). The expected collider size is those extents times 0.55,
		// giving (1.1, 2.2, 0.55). The sphere's expected radius is 2.2, the largest of them.
		near(new Vector3(0, 1, 0), boxCollider.center);
		near(new Vector3(1.1f, 2.2f, 0.55f), boxCollider.size);
		SphereCollider sphereCollider = (SphereCollider) placedPickup.GetComponent("SphereCollider");
		near(new Vector3(0, 1, 0), sphereCollider.center);
		Assert.Equal(2.2f, sphereCollider.radius, 4);
		// The wall's collider is not a trigger, and it is expected to keep zero size and center,
		// so only trigger colliders get fitted.
		BoxCollider solid = (BoxCollider) GameObject.FindGameObjectsWithTag("Wall").Single().GetComponent("BoxCollider");
		near(Vector3.zero, solid.size);
		near(Vector3.zero, solid.center);
	}

	[Fact]
	public void ModelUtilsMeasuresTheModelAndItsChildren()
	{
		GameObject parent = model(new Vector3(0, 0, 0), new Vector3(2, 0, 0));
		model(new Vector3(0, 4, 0), new Vector3(0, 0, 6)).transform.parent = parent.transform;
		// The expected center is the mean of all four vertices of parent and child: x = (0 + 2 + 0
		// + 0) / 4 = 0.5, y = 4 / 4 = 1 and z = 6 / 4 = 1.5. The dimensions span all four
		// vertices.
		near(new Vector3(0.5f, 1, 1.5f), ModelUtils.getCenterOfModel(parent));
		near(new Vector3(2, 4, 6), ModelUtils.getDimOfModel(parent));
		near(new Vector3(1 / 2f, 1 / 6f, 1 / 4f), ModelUtils.getModelScaleFactor(parent));
	}

	[Fact]
	public void SceneryLoadsItsModelFileAndCachesItsMeasures()
	{
		// The stub's loader keeps only lines starting with "v ", so the comment and face lines are
		// skipped and the mesh holds (0, 0, 0) and (4, 2, 1).
		string file = Path.Combine(Path.GetTempPath(), "scenery-test.obj");
		File.WriteAllText(file, "# a box\nv 0 0 0\nv 4 2 1\nf 1 2 1\n");
		Scenery3D scenery = new Scenery3D(file);
		near(new Vector3(2, 1, 0.5f), scenery.getCenterOfModel());
		near(new Vector3(0.25f, 0.5f, 1), scenery.getModelScaleFactor());
		((MeshFilter) scenery.model.GetComponent("MeshFilter")).mesh.vertices = new[] { new Vector3(9, 9, 9) };
		near(new Vector3(2, 1, 0.5f), scenery.getCenterOfModel());
		near(new Vector3(0.25f, 0.5f, 1), scenery.getModelScaleFactor());
	}

	[Fact]
	public void SoundEffectsPlayByIndexOrNameAndUnknownNamesLeaveNothing()
	{
		// The stub's loader goes by the extension alone, so empty files are enough to serve as the
		// two clips.
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "sfx");
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(Path.Combine(folder, "Boom.wav"), new byte[0]);
		File.WriteAllBytes(Path.Combine(folder, "Hit.ogg"), new byte[0]);
		SFXBuilder.loadSFX(new[] { "Boom", "Hit" });
		GameObject prefab = new GameObject("Sound");
		prefab.AddComponent("AudioSource");

		// Index 1 picks the second name loaded, Hit. The clip is set on the clone, since the
		// prefab's own clip stays null.
		SFXBuilder.placeSFX(1, new Vector3(1, 2, 3), prefab.transform);
		GameObject placed = GameObject.Find("Sound(Clone)");
		AudioSource source = (AudioSource) placed.GetComponent("AudioSource");
		Assert.Equal("Hit", source.clip.name);
		Assert.True(source.isPlaying);
		Assert.Equal(AudioRolloffMode.Linear, source.rolloffMode);
		near(new Vector3(1, 2, 3), placed.transform.position);
		Assert.Null(((AudioSource) prefab.GetComponent("AudioSource")).clip);
		// Removing the clone lets the next Find for the same name reach the new clone and not this
		// one.
		UnityEngine.Object.DestroyImmediate(placed);

		// Names match without regard to case, so bOOM plays Boom. Bang was never loaded and places
		// no object.
		SFXBuilder.placeSFX("bOOM", new Vector3(4, 5, 6), prefab.transform);
		placed = GameObject.Find("Sound(Clone)");
		source = (AudioSource) placed.GetComponent("AudioSource");
		Assert.Equal("Boom", source.clip.name);
		Assert.True(source.isPlaying);
		near(new Vector3(4, 5, 6), placed.transform.position);
		UnityEngine.Object.DestroyImmediate(placed);

		SFXBuilder.placeSFX("Bang", Vector3.zero, prefab.transform);
		Assert.Null(GameObject.Find("Sound(Clone)"));
	}

	[Fact]
	public void RoamMovesOneWayAndSometimesTurnsOnAFullSecond()
	{
		GameObject go = new GameObject("Roamer");
		Roam roam = (Roam) go.AddComponent("Roam");
		// Start and the first Update both run in this frame, so the roamer has already moved one
		// step of speed * deltaTime along its direction.
		Application.RunFrame();
		Assert.Contains(roam.CurrentDirection, Roam.DIRECTIONS);
		near(roam.CurrentDirection * (roam.speed * Time.deltaTime), go.transform.position);
		int turns = 0;
		// 200 / 0.02 gives 10000 frames, or 200 simulated seconds. Directions come from an
		// unseeded generator, so the turn count varies between runs. The test expects only 1 to
		// 100 turns, with change lower after each turn.
		for (int i = 0; i < 200 / Time.deltaTime; i++) {
			Vector3 direction = roam.CurrentDirection;
			float change = roam.change;
			Application.RunFrame();
			if (!roam.CurrentDirection.Equals(direction)) {
				turns++;
				Assert.True(roam.change < change);
			}
		}
		Assert.InRange(turns, 1, 100);
	}

	[Fact]
	public void SpinTurnsAHundredDegreesASecondAboutUp()
	{
		GameObject go = new GameObject("Spinner");
		Spin spin = (Spin) go.AddComponent("Spin");
		for (int i = 0; i < 5; i++)
			Application.RunFrame();
		// Five frames at 100 degrees a second and 0.02 s each give 10 degrees about y. All five
		// count, since the first frame runs Update right after Start.
		near(new Vector3(0, 500 * Time.deltaTime, 0), spin.transform.eulerAngles);
	}

	[Fact]
	public void LevelDataCopiesAreDeep()
	{
		Placement p = new Placement(new Vector3(1, 0, 2), new Vector3(3, 0, 4), 2);
		p.entPlacements[0].Add(new Vector3(5, 0, 6));
		p.entPlacements[1].AddRange(new[] { new Vector3(7, 0, 8), new Vector3(9, 0, 9) });
		Assert.Equal(5, p.totalNumEntities());
		Placement pc = p.copy();
		pc.entPlacements[1].Clear();
		Assert.Equal(2, p.entPlacements[1].Count);
		Assert.Equal(new Vector3(5, 0, 6), pc.entPlacements[0][0]);
		Assert.Equal(p.exitPos, pc.exitPos);
		Assert.Equal(p.playerStartPos, pc.playerStartPos);

		Tile t = new Tile { id = 4 };
		t.grid[2, 3] = 7;
		Tile tc = t.copyTile();
		tc.grid[2, 3] = 1;
		Assert.Equal(7, t.grid[2, 3]);
		Assert.Equal(4, tc.id);

		Zone z = new Zone { floorTexture = new Texture2D(), wallTexture = new Texture2D(), scenery = "models/tree.obj", sfx = "wind" };
		Zone zc = z.copy();
		// Texture2D has no Equals of its own, so this checks that the copy holds the very same
		// texture objects.
		Assert.Equal(new object[] { z.floorTexture, z.wallTexture, z.scenery, z.sfx }, new object[] { zc.floorTexture, zc.wallTexture, zc.scenery, zc.sfx });

		ZoneMap m = new ZoneMap(3, 2, 5);
		m.map[2, 1] = 4;
		// The target starts 1 by 1, yet afterwards holds cell (2, 1) and the source's zone count,
		// so copy replaces its map. Clearing that cell then leaves the source's 4 in place.
		ZoneMap mc = new ZoneMap(1, 1, 0);
		m.copy(mc);
		Assert.Equal(5, mc.numZones);
		Assert.Equal(4, mc.map[2, 1]);
		mc.map[2, 1] = 0;
		Assert.Equal(4, m.map[2, 1]);
	}
}
