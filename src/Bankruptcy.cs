/*
 * Watches money changes and, when the player can't afford the first listed raw material and has no
 * raw stock, subassemblies or parked cars, shows the bankruptcy panel, saves the shown flag and
 * plays a sound. Start must run first, since it caches the player's bankruptcy data and subscribes
 * to moneyAmountChanged. NewGame is a coroutine that closes panels, shows loading, resets the
 * player and reloads the active scene.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using System;

public class Bankruptcy : Singleton<Bankruptcy>
{
    BankruptcyData bankruptcyData;

    void Start()
    {
		bankruptcyData = Singleton<Player>.Instance.bankruptcyData;
        EventManager.AddListener("moneyAmountChanged", OnMoneyAmountChanged);
    }

    public void OnMoneyAmountChanged()
    {
        // The saved panelWasShown flag stops the panel from showing again on later money changes.
        if (!bankruptcyData.panelWasShown && !IsThereEnoughMoneyToBuyRawMaterialOnFirstStand() && !PlayerCanEarnMoney() && !Singleton<Player>.Instance.moneyWillBeReset)
        {
            Singleton<BankruptcyPanel>.Instance.Show();
            bankruptcyData.panelWasShown = true;
            Singleton<Player>.Instance.SaveBankruptcy(bankruptcyData);
            Singleton<Sounds>.Instance.PlaySound(SoundName.Bankrupt);
        }
    }

    bool IsThereEnoughMoneyToBuyRawMaterialOnFirstStand()
    {
        // The price comes from the first raw material in the dictionary's value order, and an
        // empty dictionary makes the index throw.
        ulong cheapestMaterialPrice = Convert.ToUInt64(Singleton<Storehouse>.Instance.rawMaterials.Values.ToList()[0].GetPrice(false));
        return !Singleton<Player>.Instance.hasNegativeAmountOfMoney && !(Singleton<Player>.Instance.money < cheapestMaterialPrice);
    }

    bool PlayerCanEarnMoney()
    {
        return IsThereAnyRawMaterial()
            || IsThereAnySubassembly()
            || IsThereAnyParkingCar();
    }

    bool IsThereAnyParkingCar()
    {
        return Singleton<Parking>.Instance.parkingCars.Count > 0;
    }

    bool IsThereAnySubassembly()
    {
        return Singleton<Subassemblies>.Instance.data.subassemblies.Count > 0;
    }

    bool IsThereAnyRawMaterial()
    {
        return Singleton<Storehouse>.Instance.rawMaterials.Values.ToList().Any(i => i.quantity > 0);
    }

    public IEnumerator NewGame()
    {
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Settings);
        Singleton<PanelManager>.Instance.TryToClosePanel(Panel.Bankruptcy);
        Singleton<Loading>.Instance.ShowSceneLoadingPanel();
        // Waiting one frame lets the loading panel draw before the reset and reload.
        yield return null;
        Singleton<Player>.Instance.OnBankruptcy();
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Singleton<Player>.Instance.Load();
    }
}
