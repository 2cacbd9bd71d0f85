/*
 * After a one-second start delay, fetches refund data from the API when a token exists, parses it
 * into a RefundJSON and grants it. The grant sets the company name, adds money and crystals,
 * raises prestige, finishes car research, then raises stands, parking and storehouse to the
 * refunded building level.
 */
using System.Collections;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class RefundFromApi : MonoBehaviour
{
    IEnumerator StartWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        if(Singleton<ApiManager>.Instance.HasToken()){
            Singleton<ApiManager>.Instance.GetRefund((JObject data)=>
            {
                // The JObject is turned back into text so JsonUtility can fill RefundJSON fields
                // by name.
                RefundJSON json = JsonUtility.FromJson<RefundJSON>(data.ToString());
                ApplyRefund(json);
            });
        }
    }

    void ApplyRefund(RefundJSON refund){
        if(!string.IsNullOrEmpty(refund.company_name)){
            Singleton<Player>.Instance.company = refund.company_name;
            SaveGame.SaveString("company", refund.company_name, false);
        }
        // The call is repeated before each grant, so neither money nor crystals plays its payment
        // animation.
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddMoney(refund.money, 0f);
        Singleton<PaymentAnimation>.Instance.DoNotShowNextAnimation();
        Player.AddCrystals(refund.crystals, AnalyticsEvents.SourceOfCrystalEarnings.RefundFromApi);
        // Prestige only rises; a refunded level at or below the current one changes nothing.
        if(Singleton<Player>.Instance.prestige < refund.prestige_level) Player.SetPrestige(refund.prestige_level);
        // Finishes research for car indices 0 to highest_car_researched minus 1, e.g. 3 gives 0,
        // 1, 2; zero or less gives none.
        for(int i = 0; i < refund.highest_car_researched; i++){StartCoroutine(Singleton<Production>.Instance.EndDevelopmentCoroutine(i, 0));}
        ApplyRefundForBuildings(refund);
    }

    void Start()
    {
        StartCoroutine(StartWithDelay(1));
    }

    void ApplyRefundForBuildings(RefundJSON refund){
        // A refunded level below 1 skips all building upgrades.
        if(refund.highest_building_lvl >= 1){
            StartCoroutine(Singleton<Sounds>.Instance.DisableSoundsForATime(2));
            foreach (var stand in Singleton<ProductionController>.Instance.stands){
                // Available or Hidden stands are built first, then upgraded one level at a time
                // until they reach the refunded level or their max.
                if(stand.state == StandState.Available || stand.state == StandState.Hidden) stand.BuildingCompleted();
                while(stand.level < refund.highest_building_lvl && !stand.IsAtMaxLevel()){
                stand.UpgradingCompleted();
                }
            }
            // Appearance updates stay off during the upgrade loop and are applied once afterwards.
            Singleton<Parking>.Instance.appearance.updateAppearance = false;
            while(Singleton<Parking>.Instance.level < refund.highest_building_lvl && !Singleton<Parking>.Instance.IsAtMaxLevel()){
                Singleton<Parking>.Instance.UpgradingCompleted();
            }
            Singleton<Parking>.Instance.appearance.updateAppearance = true;
            Singleton<Parking>.Instance.appearance.UpdateAppearance();
            while(Singleton<Storehouse>.Instance.level < refund.highest_building_lvl && !Singleton<Storehouse>.Instance.IsAtMaxLevel()){
                Singleton<Storehouse>.Instance.UpgradingCompleted();
            }
        }
    }
}
