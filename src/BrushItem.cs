using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start is empty, and the class holds no state or behaviour.
/// </summary>
public class BrushItem : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        

	}
	
	
}
