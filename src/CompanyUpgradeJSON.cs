public class CompanyUpgradeJSON
{
	public string name;

	public int level;
}
