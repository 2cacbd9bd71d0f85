/*
 * Shuffles the Android game offers at startup and gives each one a delay before it appears;
 * callers can then show an offer by its ID through the singleton instance.
 */
using System;
using System.Linq;
using UnityEngine;

public class OurNewGamesOffer : Singleton<OurNewGamesOffer>
{
	[SerializeField]
	private NewGameOffer[] androidOffers;
	[SerializeField]
	private NewGameOffer[] iosOffers;
    /// <summary>
    /// Delays for the first and second shuffled offers, read as minutes in testing and days
    /// otherwise.
    /// </summary>
    int[] days = {2, 4};

    private void Start()
    {
        var r = new System.Random();
        // Sorting on random keys shuffles the offers, so which offer gets the shorter delay
        // changes with each launch.
        androidOffers = androidOffers.OrderBy(x => r.Next()).ToArray();
        for (int i = 0; i < androidOffers.Length; i++)
        {
            androidOffers[i].Init(Testing.ShouldShowGamesOfferFaster() ? DateTime.Now.AddMinutes(days[i]) : DateTime.Now.AddDays(days[i]));
        }
    }

    public static void ShowGameOffer(string id)
    {
        // Only Android offers are searched; First throws InvalidOperationException when no offer
        // ID matches.
        Singleton<OurNewGamesOffer>.Instance.androidOffers.First(_ => _.offerID.Equals(id)).Show();
    }
}
