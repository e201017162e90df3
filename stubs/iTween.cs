// Stand-in for iTween: Hash, and MoveTo moving y over "time" after "delay", on unscaled time when
// "ignoretimescale" is set. As iTween does, MoveTo adds an iTween component that makes the move.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Hashtable args;
	float startY, elapsed;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.startY = target.transform.position.y;
	}

	void Update() {
		elapsed += args["ignoretimescale"] is true ? Time.unscaledDeltaTime : Time.deltaTime;
		float done = Math.Clamp((elapsed - (float)(args["delay"] ?? 0f)) / (float)args["time"], 0, 1);
		var p = transform.position;
		transform.position = new Vector3(p.x, startY + ((float)args["y"] - startY) * done, p.z);
		if (done == 1) Destroy(this);
	}
}
