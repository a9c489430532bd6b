/// <summary>
/// A user as stored in the database (DBManager.GetActiveUserFromBD).
/// </summary>
public class User {

	public string identifier;

}
