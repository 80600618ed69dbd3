/*
 * Ordered list of Zone entries making up one plan.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZonePlan {

	public List<Zone> zones = new List<Zone>();

	public ZonePlan() {}
}
