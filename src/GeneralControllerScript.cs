using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the counting and vocabulary viewers: a ViewerController with a background sprite and
/// the free positions of the page being laid out.
/// </summary>
public class GeneralControllerScript : ViewerController {

	public tk2dSprite sprBackground;

	protected List<Vector3> listAvailablePositions = new List<Vector3>();
	protected int zOrder;

}
