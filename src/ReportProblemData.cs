/*
 * Serializable container holding the list of reported problems.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ReportProblemData
{
	public List<Problem> reportedProblems = new List<Problem>();
}
