/*
 * Per-player bankruptcy state: saved bankrupt player records and whether the bankruptcy panel was
 * already shown.
 */
using System.Collections.Generic;
using System;

public class BankruptcyData
{
    public List<BankruptPlayer> savedBankruptPlayers = new List<BankruptPlayer>();
    public bool panelWasShown;
}

[Serializable]
public class BankruptPlayer
{
    public string nick;
    public string date;
    public string bankrupted_at;
}
