using System.Collections.Generic;

/// <summary>
/// An objective of a card page (ObjectiveScript.Objective): the ids of its touchables.
/// </summary>
public class ElementObjective {

	private List<string> listTouchablesIds;

	public List<string> ListTouchablesIds {
		get {
			return this.listTouchablesIds;
		}
		set {
			listTouchablesIds = value;
		}
	}

}
