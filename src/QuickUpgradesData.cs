/*
 * Models buyable quick upgrades and their saved state. The constructor parses a feature string
 * into a numeric step and a display type. Level and maxLevel drive progress, purchasability and a
 * price that compounds with each level. The description and title methods format that step, or its
 * total at a level, and merge it into a localized title. QuickUpgradesData groups the upgrades
 * with a collected-reward counter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using I2.Loc;
using UnityEngine;

public class QuickUpgradeData
    {
        public QuickUpgradeType type;
        public int era;
        public String title;
        public String description;
        public float feature;
        public QuickUpgradeFeatureType featureType;
        
        public int level;
        public int maxLevel;
        public Int64 startPrice;
        public float priceMultiplier;

        public QuickUpgradeData()
        {
        }

        /// <summary>
        /// The suffix picks the display type in order: "%" then "s", then PlayersTapingPower as
        /// fractional, else integer, so "25%" gives Percent with feature 25. Invariant culture
        /// keeps "0.5" parsing the same on any device locale.
        /// </summary>
        public QuickUpgradeData(QuickUpgradeType type , int era, String nameString, String featureString,
            int maxLevel , Int64 startPrice , float priceMultiplier)
        {
            this.type = type;
            this.era = era;
            this.title = nameString;
            this.description = nameString;
            if (featureString.Contains("%"))
            {
                featureType = QuickUpgradeFeatureType.Percent;
                feature = Single.Parse(featureString.Replace("%", ""), CultureInfo.InvariantCulture);
            }else if (featureString.Contains("s"))
            {
                featureType = QuickUpgradeFeatureType.Seconds;
                feature = Single.Parse(featureString.Replace("s", ""), CultureInfo.InvariantCulture);
            }
            else if(type == QuickUpgradeType.PlayersTapingPower)
            {
                featureType = QuickUpgradeFeatureType.NumberWithAFraction;
                feature = Single.Parse(featureString, CultureInfo.InvariantCulture);
            }
            else
            {
                featureType = QuickUpgradeFeatureType.Integer;
                feature = Single.Parse(featureString, CultureInfo.InvariantCulture);
            }

            this.maxLevel = maxLevel;
            this.startPrice = startPrice;
            this.priceMultiplier = priceMultiplier;
        }

        public float GetProgress()
        {
            // Division is in float, so a maxLevel of zero yields Infinity, or NaN at level zero.
            return (float)level / maxLevel;
        }
        
        public bool CanBuyLevel()
        {
            return this.level < this.maxLevel;
        }

        public String GetProgressDescription()
        {
            // An unbought upgrade shows no progress text.
            if (level == 0)
            {
                return String.Empty;
            }

            return GetProgressDescription(level);
        }
        
        private String GetProgressDescription(int forLevel)
        {
            String end = String.Empty;

            if (featureType == QuickUpgradeFeatureType.Percent)
            {
                end = "%";
            }else if (featureType == QuickUpgradeFeatureType.Seconds)
            {
                end = "s";
            }
            
            
            // The total bonus grows linearly, for example a feature of 5 at level 3 gives 15.
            float amount = GetCurrentFeature(forLevel);

            if (featureType == QuickUpgradeFeatureType.NumberWithAFraction)
            {
                // The "0.0#" format shows one or two decimals, for example 1.25 or 0.5.
                return (feature > 0 ? "+" : String.Empty)+amount.ToString("0.0#");
            }
            
            // The plus sign depends on the per-level feature, not on the total amount.
            return (feature > 0 ? "+" : String.Empty)+ (featureType == QuickUpgradeFeatureType.Integer ? DisplayedAmount.GetDisplayedAmount(Convert.ToUInt64(amount)) : amount.ToString()) +end;
        }

        public float GetCurrentFeature(int atLevel)
        {
            return feature * atLevel;
        }

        public Int64 GetPrice()
        {
            // The price compounds once per owned level: start 100 with multiplier 1.5 at level 2
            // gives 100, then 150, then 225, with each step rounded to a whole number by
            // Convert.ToInt64.
            Int64 levelPrice = startPrice;

            for (int i = 0; i < level; i++)
            {
                levelPrice = Convert.ToInt64(levelPrice * priceMultiplier);
            }
            
            return levelPrice;
        }

        public String GetUpgradeReward()
        {
            // The reward for buying shows one level's step, not the running total.
            return GetProgressDescription(1);
        }

        public String GetTitle()
        {
            
            // The reward is wrapped in a rich-text colour tag for TextMeshPro.
            string upgradeReward = "<color=#0552FF>"+GetUpgradeReward()+"</color>";
            string localizedRes = LocalizationManager.GetTextTranslation(this.title);

            // A "$" in the translation becomes the money sprite markup. A "/1/" placeholder
            // receives the reward inline, and any other text gets the reward appended after a
            // colon.
            localizedRes = localizedRes.Replace("$", Sprites.moneySprite);
            
            if(localizedRes.Contains("/1/"))
                return localizedRes.Replace("/1/", upgradeReward);
            else
                return localizedRes + ": " + upgradeReward;
        }
    }

public class QuickUpgradesData
{

    public int collectedReward;
    
    public List<QuickUpgradeData> upgrades = new List<QuickUpgradeData>();
    
}
