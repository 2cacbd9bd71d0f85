/// <summary>
/// A player's standing, with earned money and fans held as ulong, plus rank.
/// </summary>
public class CurrentPlayerResultJSON
{
	public string nick;

	public string country_code;

	public ulong money_earned;

	public ulong fans;

	public int rank;
}
