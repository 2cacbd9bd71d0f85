/// <summary>
/// Has the same fields as a ladder row, plus the company's rank position.
/// </summary>
public class CurrentCompanyResultJSON
{
	public int non_cheater_members_count { get; set; }

	public int rank { get; set; }

	public string company_name { get; set; }

	public ulong fans_sum { get; set; }
}
