using System.Collections.Generic;

public class CompanyUpgradeContainerJSON
{
	public List<CompanyUpgradeJSON> upgrades;

	public int company_points_to_subtract;
}
