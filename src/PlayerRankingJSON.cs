/*
 * A player ranking response, holding ladder rows plus the current player's own ranked standing.
 */
using System.Collections.Generic;

public class PlayerRankingJSON
{
	public List<PlayerResultJSON> ladder;

	public CurrentPlayerResultJSON current_player;
}
