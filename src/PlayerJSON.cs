/// <summary>
/// A player record, where rank is a string and money, earned money and fans are int.
/// </summary>
public class PlayerJSON
{
	public string nick;

	public string country_code;

	public string company_name;

	public string rank;

	public int money;

	public int money_earned;

	public int fans;

	public int prestige;

	public int crystals;

	public bool is_cheater;
}
