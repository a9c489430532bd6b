/*
 * Holds one group of strokes, built from a dictionary keyed by stroke number as text, and walks
 * them in numeric order. Indices are turned into string keys, so index 2 reads strokes["2"].
 * currentStroke stays null until an index is set or a step is taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatrixGroupScript {
	
	private Dictionary<string,MatrixStrokeScript> strokes = new Dictionary<string,MatrixStrokeScript>();
	private List<ElementMatrixCell> allElements = new List<ElementMatrixCell>();
	
	private MatrixStrokeScript currentStroke;
	private int currentStrokeIndex = 0;
	
	public MatrixGroupScript (Dictionary<object,object> groupDic) {
		foreach (string key in groupDic.Keys) {
			
			// Every key must be a string and every value a Dictionary<object,object>, or the cast
			// throws.
			Dictionary<object,object> strokeDic = (Dictionary<object,object>)groupDic[key];
			MatrixStrokeScript stroke = new MatrixStrokeScript(strokeDic);			
			
			strokes.Add(key, stroke);
		}
	}
	
	public Dictionary<string,MatrixStrokeScript> Strokes {
		get {
			return strokes;
		}
		set {
			strokes = value;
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
	
	/// <summary>
	/// Builds a new list on each read, appending each stroke's elements in the dictionary's
	/// enumeration order.
	/// </summary>
	List<ElementMatrixCell> getAllElements() {
		List<ElementMatrixCell> elements = new List<ElementMatrixCell>();
		
		foreach (MatrixStrokeScript stroke in strokes.Values) {
			foreach (ElementMatrixCell element in stroke.AllElements) {
				elements.Add(element);
			}
		}
		return elements;
	}
	
	public MatrixStrokeScript CurrentStroke {
		get {
			return currentStroke;
		}
		set {
			currentStroke = value;
		}
	}
	
	public void setCurrentStrokeWithIndex (int index) {
		currentStrokeIndex = index;
		// A missing key throws KeyNotFoundException.
		currentStroke = strokes[currentStrokeIndex.ToString()];
	}
	
	public void nextStroke () {
		currentStrokeIndex++;
		currentStroke = strokes[currentStrokeIndex.ToString()];
	}
	
	public bool hasNextStroke () {
		// Checks and advances in one call: a true result has already moved to the next stroke, for
		// example from index 1 to strokes["2"].
		if (strokes.ContainsKey((currentStrokeIndex + 1).ToString())) {
			nextStroke();
			return true;
		}
		return false;
	}
	
	public int getCurrentStrokeIndex () {
		return currentStrokeIndex;
	}
	
	public MatrixStrokeScript getFirstStroke () {
		// Numbering starts at "1", while the index starts at 0.
		return strokes["1"];
	}
}
