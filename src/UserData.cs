/// <summary>
/// A plain holder of the player's money and nowcar values.
/// </summary>
public class UserData
{
	public int money;
	public string nowcar;
}
