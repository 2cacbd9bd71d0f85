/*
 * Wraps a list of bankrupt player records under one field.
 */
using System.Collections.Generic;

public class BankruptcyContainer
{
    public List<BankruptPlayer> bankrupt_players;
}
