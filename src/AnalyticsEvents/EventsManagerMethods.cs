/*
 * Turns game actions into analytics events. Each static method builds a readable event name,
 * sometimes with a parameter dictionary, and passes it to EventsManager.SendAnalyticsEvent. No
 * state is kept here, so these methods can be called in any order and any number of times.
 */
namespace AnalyticsEvents
{
    public class EventsManagerMethods
    {
        public static void OnPanelWasShown(string panelName) { EventsManager.SendAnalyticsEvent(panelName + " panel was shown"); }
        /// <summary>
        /// Unlike the other methods, this one sends the fixed name "Piggy bank" and puts the amount
        /// under the "crystals" key, so the count travels as a parameter instead of inside the
        /// name.
        /// </summary>
        public static void OnPiggyBankCrystalsWereBought(int crystalCount)
        {
            var parameters = new System.Collections.Generic.Dictionary<string, object>
            {
                { "crystals", crystalCount }
            };
            EventsManager.SendAnalyticsEvent("Piggy bank", parameters);
        }
        public static void OnAdWasWatched(string adTypeId) { EventsManager.SendAnalyticsEvent("On ad was watched in " + adTypeId); }
        public static void OnFreeCrystalsButtonWasPressed() { EventsManager.SendAnalyticsEvent("Free crystals button was pressed"); }
        public static void OnBonusWasBought(string bonusTypeId) { EventsManager.SendAnalyticsEvent("On bonus was bought " + bonusTypeId); }
        public static void OnBuyingCrystalsPanelWasShown(bool fromTopBar)
        {
            EventsManager.SendAnalyticsEvent("Buying crystals panel was opened by " + (fromTopBar ? "button in top bar" : "button in bonuses panel"));
        }
        public static void OnQuickUpgradeWasBought(string quickUpgradeName)
        {
            EventsManager.SendAnalyticsEvent("On quick upgrade was bought " + quickUpgradeName);
        }
    }
}
