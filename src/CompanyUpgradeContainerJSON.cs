/*
 * Groups a list of named, leveled upgrades with one integer points count.
 */
using System.Collections.Generic;

public struct CompanyUpgradeContainerJSON
{
    public List<CompanyUpgradeJSON> upgrades;

    public int company_points_to_subtract;
}
