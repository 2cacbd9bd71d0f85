/*
 * Serializable container for saved game values, held in one dictionary keyed by string.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveGameData
{
    public Dictionary<string, object> dictionary = new Dictionary<string, object>();
}
