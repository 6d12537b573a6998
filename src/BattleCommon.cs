/*
 * Converts between angles in degrees and vectors: the angle from one point to another, and a
 * velocity with a given angle and length.
 */
using UnityEngine;

public static class BattleCommon {

	//二点を結ぶ向き（度）
	public static float GetAim(Vector2 from, Vector2 to){
		return Mathf.Atan2 (to.y - from.y, to.x - from.x) * Mathf.Rad2Deg;
	}

	//その向きとその長さの速度
	public static Vector2 SetVelocity(float aim, float force){
		float rad = aim * Mathf.Deg2Rad;
		return new Vector2 (Mathf.Cos (rad) * force, Mathf.Sin (rad) * force);
	}
}
