// Replacement for iTween: a tween component that really moves or fades its object over the frames,
// with linear easing whatever the EaseType asked for.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInBack }
	public enum LoopType { none, pingPong }

	private Hashtable args;
	private Vector3 from;
	private float fromAlpha;
	private float elapsed;

	public static Hashtable Hash(params object[] args){
		Hashtable hash = new Hashtable (StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash [args [i]] = args [i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Only the "x", "y" and "time" keys are read, so "z", "delay" and "oncomplete" have no effect
	/// here, unlike iTween, which moves along z, waits out the delay and calls the handler.
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args){
		Launch (target, args);
	}

	public static void FadeTo(GameObject target, Hashtable args){
		Launch (target, args);
	}

	private static void Launch(GameObject target, Hashtable args){
		iTween tween = target.AddComponent<iTween> ();
		tween.args = args;
		tween.from = target.transform.position;
		tween.fromAlpha = tween.color.a;
	}

	//the Text's, Image's or SpriteRenderer's colour
	private Color color {
		get { Graphic g = GetComponent<Graphic> (); return g != null ? g.color : GetComponent<SpriteRenderer> ().color; }
		set { Graphic g = GetComponent<Graphic> (); if (g != null) g.color = value; else GetComponent<SpriteRenderer> ().color = value; }
	}

	void Update(){
		elapsed += Time.deltaTime;
		float time = Convert.ToSingle (args ["time"]);
		bool pingPong = Equals (args ["looptype"], LoopType.pingPong);
		float t = Math.Min (elapsed / time, 1f);
		if (pingPong) {
			t = elapsed / time % 2f;
			t = t > 1f ? 2f - t : t;
		}
		if (args.ContainsKey ("alpha")) {
			Color c = color;
			c.a = fromAlpha + (Convert.ToSingle (args ["alpha"]) - fromAlpha) * t;
			color = c;
		} else {
			Vector3 p = transform.position;
			if (args.ContainsKey ("x")) p.x = from.x + (Convert.ToSingle (args ["x"]) - from.x) * t;
			if (args.ContainsKey ("y")) p.y = from.y + (Convert.ToSingle (args ["y"]) - from.y) * t;
			transform.position = p;
		}
		if (!pingPong && elapsed >= time) {
			Destroy (this);
		}
	}
}
