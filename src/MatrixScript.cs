/*
 * Holds a matrix as groups of strokes, building each group by passing its dictionary to
 * MatrixGroupScript. It steps through the groups using their numbers as text keys. AllElements
 * flattens every stroke of every group into a new list on each read.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatrixScript {
	
	private Dictionary<string,MatrixGroupScript> groups = new Dictionary<string,MatrixGroupScript>();
	private List<ElementMatrixCell> allElements = new List<ElementMatrixCell>();
	
	private MatrixGroupScript currentGroup;
	private int currentGroupIndex = 0;
	
	public MatrixScript (Dictionary<object,object> matrixDic) {

		foreach (string key in matrixDic.Keys) {
			
			// Every key must be a string and every value a Dictionary<object,object>, or the cast
			// throws.
			Dictionary<object,object> groupDic = (Dictionary<object,object>)matrixDic[key];
			MatrixGroupScript group = new MatrixGroupScript(groupDic);			
			
			groups.Add (key, group);
		}

	}
	
	public Dictionary<string,MatrixGroupScript> Groups {
		get {
			return groups;
		}
		set {
			groups = value;
		}
	}
	
	public List<ElementMatrixCell> AllElements {
		get {
			return getAllElements();
		}
		set {
			allElements = value;
		}
	}
	
	List<ElementMatrixCell> getAllElements() {
		List<ElementMatrixCell> elements = new List<ElementMatrixCell>();
		foreach (object obj in groups.Values) {
			
			Debug.Log ("value -> " + obj);
		}
		foreach (string key in groups.Keys) {
			MatrixGroupScript group = groups[key];
			foreach (ElementMatrixCell element in group.AllElements) {
				elements.Add(element);
			}
		}
		return elements;
	}
	
	public MatrixGroupScript CurrentGroup {
		get {
			return currentGroup;
		}
		set {
			currentGroup = value;
		}
	}
	
	public void setCurrentGroupWithIndex (int index) {
		currentGroupIndex = index;
		currentGroup = groups[currentGroupIndex.ToString()];
	}
	
	public void nextGroup () {
		
		currentGroupIndex++;
		currentGroup = groups[currentGroupIndex.ToString()];		
		
		// Entering a group also advances its stroke, so a fresh group at stroke index 0 lands on
		// strokes["1"]. Going from group 1 to 2 reads groups["2"] and then that group's first
		// stroke.
		currentGroup.nextStroke();
	}
	
	public bool hasNextGroup () {
		// As in MatrixGroupScript, a true result means the move to the next group has already
		// happened.
		if (groups.ContainsKey((currentGroupIndex + 1).ToString())) {
			nextGroup();
			return true;
		}
		return false;
	}
	
	public int getCurrentGroupIndex () {
		return currentGroupIndex;
	}
}
