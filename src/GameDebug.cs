/*
 * Debug-only cheats: the object destroys itself outside debug builds, and its public methods grant
 * cash, every car, VIP status or a higher record through the save facade.
 */
using UnityEngine;

public class GameDebug : MonoBehaviour {

	private void Awake()
	{

		if(!Debug.isDebugBuild)
		{			
			Destroy(gameObject);
		}

	}

	public void AddMoney()
	{
        Singleton<PrefsDataFacade>.Instance.AddTotalCash(1000000);
	}

    [ContextMenu("Unlock cars")]
	public void UnlockAllCars()
	{
		// Buys every value of CarEnum, so cars added to the enum are covered without changing this
		// method.
		foreach ( CarDefinitions.CarEnum car in System.Enum.GetValues(typeof(CarDefinitions.CarEnum)) )
		{
			Singleton<PrefsDataFacade>.Instance.BuyCar(car);
		}
	}

	public void BuyVIP()
	{
		VIP.SetAccountAsVIP();
	}

	/// <summary>
	/// Raises the stored record by 20 over its current value.
	/// </summary>
	public void AddRecord()
	{
        //records
        Singleton<PrefsDataFacade>.Instance.SetRecord(Singleton<PrefsDataFacade>.Instance.GetRecord() + 20, true);
	}
}
