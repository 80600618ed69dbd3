// The start: it does the Unity host's part, with the engine stand-in in stubs/UnityEngine.
// It builds scene 0 (the objective cameras, the Registry, a level placed by PlacementBuilder)
// and runs its first frame, then one frame for each line typed on standard input: the line
// names the key pressed in that frame (space, r, escape; any case) or is empty.
using System;
using System.Collections.Generic;
using UnityEngine;

// Called again by Application.RunFrame after LoadLevel, once GameObject.all is emptied. Everything
// in the scene must therefore be made in here; the R restart reloads level 0 this way.
Application.sceneBuilder = level => {
	new GameObject("_ObjectiveCam1");
	new GameObject("_ObjectiveCam2");
	((Registry) new GameObject("Registry").AddComponent("Registry")).gameTitle = Registry.GAME_NAME;

	PlacementBuilder builder = (PlacementBuilder) new GameObject("PlacementBuilder").AddComponent("PlacementBuilder");
	builder.playerPrefab = new GameObject("Player");
	builder.exitPrefab = new GameObject("Exit");
	builder.vanillaPickup = new GameObject("Pickup");
	((SphereCollider) builder.vanillaPickup.AddComponent("SphereCollider")).isTrigger = true;
	builder.vanillaEnemy = new GameObject("Enemy");
	((BoxCollider) builder.vanillaEnemy.AddComponent("BoxCollider")).isTrigger = true;
	// One model serves pickups and enemies. If no Resources/models/cube file is beside the
	// program, Load gives null.
	builder.vanillaPickupModel = builder.vanillaEnemyModel = (GameObject) Resources.Load("models/cube");

	// The plan's lists run in parallel: entry i of prefabs, model, tags and components describes
	// one kind of thing, placed at the points in entPlacements[i].
	PlacementPlan plan = new PlacementPlan();
	plan.prefabs.AddRange(new[] { builder.vanillaPickup, builder.vanillaEnemy });
	plan.model.AddRange(new[] { builder.vanillaPickupModel, builder.vanillaEnemyModel });
	plan.tags.AddRange(new[] { "Pickup", "Enemy" });
	plan.components.Add(new List<string> { "Spin" });
	plan.components.Add(new List<string> { "Roam" });

	// Player start, exit and number of kinds. build doubles x and z, so the player lands at (2, 0,
	// 2) and the exit at (16, 0, 16).
	Placement placement = new Placement(new Vector3(1, 0, 1), new Vector3(8, 0, 8), 2);
	placement.entPlacements[0].AddRange(new[] { new Vector3(2, 0, 3), new Vector3(5, 0, 6) });
	placement.entPlacements[1].AddRange(new[] { new Vector3(4, 0, 2), new Vector3(6, 0, 5) });
	builder.build(placement, plan);
};
Application.sceneBuilder(0);

string line = "";
int frame = 0;
// The loop ends once Quit was asked for or standard input runs out.
do {
	// TryParse also takes numbers such as "7", which IsDefined then turns away. The first pass has
	// an empty line, so frame 1 runs with no key.
	bool named = Enum.TryParse(line, true, out KeyCode key) && Enum.IsDefined(key);
	if (line != "" && !named)
		Console.WriteLine("unknown key: " + line);
	Console.WriteLine("-- frame " + ++frame + (named ? ", " + key : ""));
	Application.RunFrame(named ? new[] { key } : new KeyCode[0]);
	foreach (string tag in new[] { "Player", "Exit", "Pickup", "Enemy" })
		foreach (GameObject thing in GameObject.FindGameObjectsWithTag(tag))
			Console.WriteLine(tag + " at " + thing.transform.position + ", turned " + thing.transform.eulerAngles);
} while (!Application.quitRequested && (line = Console.ReadLine()?.Trim()) != null);
