/*
 * List item for one notebook. A click stores its identifier in GameState and loads
 * SelectorCuadernosScene, and itemUpdate only waits one frame.
 */
using UnityEngine;
using System.Collections;

public class NotebookItemController : MonoBehaviour {
	public tk2dTextMesh tituloCuaderno;
	public Notebook notebook;
	public tk2dSprite image;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void click(){
		GameState.Instance.CurrentNotebookCode = notebook.NotebookID;
		Application.LoadLevel ("SelectorCuadernosScene");
	}
	
	public IEnumerator itemUpdate(){
		
		if (notebook.ImageLocation.Length > 2) {
		
		}
		yield return 0;
	}
}
