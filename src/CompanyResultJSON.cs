/// <summary>
/// One ladder row with a company's name, summed fans and non-cheater member count.
/// </summary>
public class CompanyResultJSON
{
	public ulong fans_sum { get; set; }

	public string company_name { get; set; }

	public int non_cheater_members_count { get; set; }
}
