/*
 * Builds the backend endpoint addresses the game uses, all under one versioned production base.
 * Fixed endpoints are static readonly strings, assembled once when the class is initialized. The
 * rest are methods that build a fresh string on each call, from their arguments or from the
 * current Player singleton. Methods without a company or name argument read
 * Singleton<Player>.Instance when called, so they need the player's company or nick set first.
 * Nothing here sends a request.
 */
using System;

public static class ApiUrls
{
	private const string _API_VERSION = "v1";

	/// <summary>
	/// Only GetPlayerRanking and GetMiniGameResults use this constant. The other methods repeat the
	/// same text as a literal, so a change to the base or version must be made in each one.
	/// </summary>
	private const string _BASE_API_URL_WITH_VERSION = "https://api-prod.backend.example/v1";

	public const string _BASE_API_URL = "https://api-prod.backend.example";

	public const string _STAGE_API_URL = "https://api-stage.backend.example";

	/// <summary>
	/// Concatenated once from base, separator, version and path, so later state cannot change it.
	/// </summary>
	public static readonly string register = string.Concat(new string[]
	{
		"https://api-prod.backend.example",
		"/",
		"v1",
		"/register"
	});

	public static readonly string companies = string.Concat(new string[]
	{
		"https://api-prod.backend.example",
		"/",
		"v1",
		"/companies"
	});

	public static readonly string countries = string.Concat(new string[]
	{
		"https://api-prod.backend.example",
		"/",
		"v1",
		"/countries"
	});

	/// <summary>
	/// Holds the same text as companies, so both refer to one endpoint.
	/// </summary>
	public static readonly string registerCompany = string.Concat(new string[]
	{
		"https://api-prod.backend.example",
		"/",
		"v1",
		"/companies"
	});

	public static readonly string time = string.Concat(new string[]
	{
		"https://api-prod.backend.example",
		"/",
		"v1",
		"/time"
	});

	public static string GetCompanyMembers()
	{
		// Reads the company at each call; a null company concatenates as empty, leaving a double
		// slash before the members segment.
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "/members";
	}

	public static string GetOrAddCompanyUpgrade()
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "/upgrades";
	}

	public static string UpdateCompanyUpgrade(string type)
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "/upgrades/" + type;
	}

	public static string GetOrAddCompanyChatMessage()
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "/messages";
	}

	public static string GetNumberOfChatMessages()
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "/messages/count";
	}

	public static string GetOrModifyCompany(string companyName)
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + companyName;
	}

	public static string DissolveCompany(string nick)
	{
		// The nick goes into the query string after the company segment; for example, nick bob
		// ends the path with ?nick=bob.
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "?nick=" + nick;
	}

	public static string GetOrSetCompanyPasswordHash(string company)
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + company + "/password";
	}

	public static string GetOrSetPlayerData(string playerName)
	{
		return "https://api-prod.backend.example/v1" + "/players/" + playerName;
	}

	public static string GetRefund()
	{
		// The only method here keyed on the player's nick rather than the company.
		return "https://api-prod.backend.example/v1" + "/players/" + Singleton<Player>.Instance.nick + "/admin_overrides";
	}

	public static string GetPlayerRanking(string playerName, string countryCode)
	{
		return ApiUrls._BASE_API_URL_WITH_VERSION + "/player_ranking/" + playerName + "/" + countryCode;
	}

	public static string GetCompanyRanking(string playerName)
	{
		return "https://api-prod.backend.example/v1" + "/companies/ranking/" + playerName;
	}

	public static string GetFansBattleResults()
	{
		return "https://api-prod.backend.example/v1" + "/countries/war_of_fans";
	}

	public static string GetMiniGameResults(string companyName, bool yesterday)
	{
		// bool.ToString gives True or False, which is lowered, so passing true appends
		// yesterday=true.
		return ApiUrls._BASE_API_URL_WITH_VERSION + "/companies/" + companyName + "/mini_game?yesterday=" + yesterday.ToString().ToLower();
	}

	public static string SetMiniGameResults(string companyName)
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + companyName + "/mini_game";
	}

	public static string GetOrAddBankruptPlayer()
	{
		// Although under the players path, the last segment is the current company, not a player
		// name.
		return "https://api-prod.backend.example/v1" + "/players/bankrupts/" + Singleton<Player>.Instance.company;
	}

	public static string JoinCompany(string companyName)
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + companyName + "/join";
	}

	public static string LeaveCompany()
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "/leave";
	}

	public static string KickPlayerOutOfCompany()
	{
		return "https://api-prod.backend.example/v1" + "/companies/" + Singleton<Player>.Instance.company + "/kick";
	}

	public static string GetAddOrDeleteVote()
	{
		// Votes and results share the voting prefix keyed by company and differ only in the final
		// segment.
		return "https://api-prod.backend.example/v1" + "/voting/" + Singleton<Player>.Instance.company + "/votes";
	}

	public static string GetVotingResults()
	{
		return "https://api-prod.backend.example/v1" + "/voting/" + Singleton<Player>.Instance.company + "/results";
	}

	public static string AddErrorReport()
	{
		return "https://api-prod.backend.example/v1" + "/debug/error_reports";
	}
}
