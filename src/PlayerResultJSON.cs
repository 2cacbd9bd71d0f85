/// <summary>
/// One player ladder row, like CurrentPlayerResultJSON but without a rank.
/// </summary>
public class PlayerResultJSON
{
	public string nick;

	public string country_code;

	public ulong money_earned;

	public ulong fans;
}
