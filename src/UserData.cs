public class UserData
{
	public int money;
	// The key of the chosen car; none at first.
	public string nowcar;
}
