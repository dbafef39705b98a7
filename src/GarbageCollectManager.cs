/*
 * Forces an immediate full garbage collection; GameManager calls it in Awake.
 */
using UnityEngine;
using System;

class GarbageCollectManager : MonoBehaviour
{
	public static void Collector()
	{
		GC.Collect();
	}
}
