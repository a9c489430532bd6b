/*
 * Keeps one lazily created component that loads an asset bundle from a file path in a coroutine
 * and passes the result, null on failure, to a callback.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class AssetsManager : MonoBehaviour {
	private static AssetsManager instance;

	public AssetsManager() {
		if (instance != null) {
			Debug.LogError ("Cannot have two instances of singleton. Self destruction in 3...");
			return;
		} else {
			instance = this;
		}
	}

	public static AssetsManager Instance {
		get {
			if (instance == null) {
				// AddComponent runs the constructor, which stores the new component in instance.
				new GameObject ("AssetsManager").AddComponent<AssetsManager> ();
			}
			return instance;
		}
	}

	public IEnumerator loadAssetBundle(String path, Action<AssetBundle> callback){
		
		AssetBundle resultBundle = AssetBundle.LoadFromFile(path);
		// Defers the callback by one frame.
		yield return null;
		if (resultBundle == null){
			Debug.Log ("***ATENCION!!! Error cargando el AssetBundle. Ruta: "+ path);
		}
		callback (resultBundle);
	}
}
