/*
 * Stores the UTC time of the first launch in PlayerPrefs and, on each Start, counts the whole days
 * since then. On even day counts above zero it starts a coroutine with the configured delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.iOS;
using System.Text;
using System.Globalization;
using UnityEngine.Rendering;
using UnityEngine.SocialPlatforms;

public class iOSReviewPrompt : MonoBehaviour
{
    /*
	    Customize the review prompt:
    */
    
    // Delay before review prompts start showing
    [SerializeField]
    [Tooltip("Delay before showing the review prompt. Avoid showing the prompt immediately so that users are more engaged when it pops up.")]
    uint ShowReviewPromptAfterSeconds = (uint)120;



    /*
	    Private variables:
    */
    
    const string _StartedShowingRateUsText = "iOSReviewPrompt.StartedShowingISODate";
	//--------------------------------

	//--------------------------------
	// Functions to show review prompt flow: 
	int GetDaysSinceStartedShowingPrompt()
	{
		string startedShowingDateText;
		if (PlayerPrefs.HasKey(_StartedShowingRateUsText))
		{
			startedShowingDateText = PlayerPrefs.GetString(_StartedShowingRateUsText);
		}
		else
		{
			// When the key is absent, the current UTC time is saved in round-trip "o" format, so
			// the first run always measures 0 days.
			startedShowingDateText = DateTime.UtcNow.ToString("o");
			PlayerPrefs.SetString(_StartedShowingRateUsText, startedShowingDateText);
			PlayerPrefs.Save();
		}

		// RoundtripKind keeps the parsed value in UTC to match UtcNow; unparsable stored text
		// counts as 0 days.
		if (!DateTime.TryParse(startedShowingDateText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime startedShowingTime))
		{
			return 0;
		}
		// Days truncates, so 47 hours gives 1.
		return (DateTime.UtcNow - startedShowingTime).Days;
	}
	
	void Start()
	{
		int daysSinceStartedShowingPrompt = GetDaysSinceStartedShowingPrompt();
		// Day counts 2, 4 and 6 start the coroutine; days 0, 1 and 3 do not.
		if (daysSinceStartedShowingPrompt > 0 && daysSinceStartedShowingPrompt % 2 == 0)
		{
			StartCoroutine(ShowiOSReviewPrompt(ShowReviewPromptAfterSeconds));
		}
	}


	[System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
	[System.Diagnostics.DebuggerHidden]
	IEnumerator ShowiOSReviewPrompt(uint waitForSeconds)
	{
		// A single null yield ends the coroutine after one frame.
		yield return null;
	}	
	//--------------------------------
}
