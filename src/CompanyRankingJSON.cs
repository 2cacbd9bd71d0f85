/*
 * A company ranking response, holding the ladder rows and the player's own company entry.
 */
using System.Collections.Generic;

public class CompanyRankingJSON
{
	public List<CompanyResultJSON> ladder { get; set; }

	public CurrentCompanyResultJSON current_company { get; set; }
}
