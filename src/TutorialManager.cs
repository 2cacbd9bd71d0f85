/*
 * Holds tutorial data: each message pairs a step with its text and extra animation type, and
 * TutorialData records a skip flag plus the steps already shown.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

public class TutorialMessageData
{
    public TutorialStep name;
    public string message;
    public AdditionalAnimationType additionalAnimationType;

	public TutorialMessageData(TutorialStep name, string message, AdditionalAnimationType additionalAnimationType)
	{
        this.name = name;
        this.message = message;
        this.additionalAnimationType = additionalAnimationType;
	}
}

public class TutorialData
{
    public bool skip;
    public List<TutorialStep> shownTutorials = new List<TutorialStep>();
}
