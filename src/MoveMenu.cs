using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every handler is empty, so attaching this component changes nothing.
/// </summary>
public class MoveMenu : MonoBehaviour {

	void Awake () {
		
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
