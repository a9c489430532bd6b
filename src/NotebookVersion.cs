/// <summary>
/// Plain holder of an identifier and three double version numbers (release, testing and debug),
/// with no logic of its own.
/// </summary>
public class NotebookVersion  {
	private string identifier ;

	private double version ;

	private double versionTesting ;

	private double versionDebug ;

	public string Identifier {
		get {
			return this.identifier;
		}
		set {
			identifier = value;
		}
	}
	

	public double Version {
		get {
			return this.version;
		}
		set {
			version = value;
		}
	}
	

	public double VersionTesting {
		get {
			return this.versionTesting;
		}
		set {
			versionTesting = value;
		}
	}
	

	public double VersionDebug {
		get {
			return this.versionDebug;
		}
		set {
			versionDebug = value;
		}
	}

}
