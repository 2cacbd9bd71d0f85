/*
 * Validates a name against a character-set pattern, rejecting consecutive spaces.
 */
using System.Text.RegularExpressions;

public class RegexConstantsAndFunction
{
	public const int MIN_LENGTH = 3;

	public const int MAX_LENGTH = 16;

	private const string NAME_PATTERN = "^[0-9a-zA-Z][0-9a-zA-Z-_ ]+[0-9a-zA-Z-_]$";

	private const string DOUBLE_SPACE_2_PATTERN = " {2,}";

	public static bool NameIsCorrect(string name)
	{
		Regex regex = new Regex("^[0-9a-zA-Z][0-9a-zA-Z-_ ]+[0-9a-zA-Z-_]$");
		Regex regex2 = new Regex(" {2,}");
		// Needs three or more characters; "ab  c" fits the pattern but fails for its double space.
		return regex.IsMatch(name) && !regex2.IsMatch(name);
	}
}
