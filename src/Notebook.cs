/*
 * Data holder for one notebook: identifier, prefab, folder and image paths, a title per language
 * and two Version values. getTitleForLanguage looks up the title by the upper-cased language key
 * and returns an empty string when no title exists for it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Notebook  {
	
	public UnityEngine.GameObject notebookPrefab;
	private string notebookID ;
	
	private string folderLocation;
	
	private string imageLocation ;
	
	private string imageBackgroundLocation ;
	
	/// <summary>
	/// Lookups upper-case the language, so keys are expected in upper case, such as "ES".
	/// </summary>
	private Dictionary<System.Object, System.Object> title ;


	private Version  versionCards ;
	private Version  versionNumber ;
	
	public string NotebookID {
		get {
			return this.notebookID;
		}
		set {
			notebookID = value;
		}
	}
	public UnityEngine.GameObject NotebookPrefab {
		get {
			return notebookPrefab;
		}
		set {
			notebookPrefab = value;
		}
	}

	public string FolderLocation {
		get {
			return this.folderLocation;
		}
		set {
			folderLocation = value;
		}
	}
	

	public string ImageLocation {
		get {
			return this.imageLocation;
		}
		set {
			imageLocation = value;
		}
	}
	

	public string ImageBackgroundLocation {
		get {
			return this.imageBackgroundLocation;
		}
		set {
			imageBackgroundLocation = value;
		}
	}

	public Dictionary<System.Object, System.Object> Title {
		get {
			return this.title;
		}
		set {
			title = value;
		}
	}

	public Version VersionCards {
		get {
			return this.versionCards;
		}
		set {
			versionCards = value;
		}
	}


	public Version VersionNumber {
		get {
			return this.versionNumber;
		}
		set {
			versionNumber = value;
		}
	}

	
	
	/// <summary>
	/// "es" reads the "ES" entry. A null title dictionary or null language throws before the
	/// lookup.
	/// </summary>
	public string getTitleForLanguage(string language){
		if (title.ContainsKey (language.ToUpper ())) {
						return (string) title [language.ToUpper ()];
				}

		return string.Empty;
		
	}
	
}
