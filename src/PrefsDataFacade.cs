using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class PrefsDataFacade : Singleton<PrefsDataFacade>
{
    const string TOTAL_CASH_KEY = "TotalCash";
    const string RECORD_KEY = "Record";
    const string CAR_KEY_PREFIX = "CarBought_";

    public void AddTotalCash(int amount)
    {
        PlayerPrefs.SetInt(TOTAL_CASH_KEY, PlayerPrefs.GetInt(TOTAL_CASH_KEY, 0) + amount);
    }

    public void BuyCar(CarDefinitions.CarEnum car)
    {
        PlayerPrefs.SetInt(CAR_KEY_PREFIX + car, 1);
    }

    public bool IsCarBought(CarDefinitions.CarEnum car)
    {
        return PlayerPrefs.GetInt(CAR_KEY_PREFIX + car, 0) == 1;
    }

    public int GetRecord()
    {
        return PlayerPrefs.GetInt(RECORD_KEY, 0);
    }

    // Only a higher record is kept; when asked, the given record also goes to the ranking.
    public void SetRecord(int record, bool report)
    {
        if (record > GetRecord())
        {
            PlayerPrefs.SetInt(RECORD_KEY, record);
        }

        if (report)
        {
            Singleton<PrefabReferences>.Instance.CustomRankingManager.ReportScore(record);
        }
    }

    public void SaveGameStateCloud()
    {
        var cars = Enum.GetValues(typeof(CarDefinitions.CarEnum)).Cast<CarDefinitions.CarEnum>().Where(IsCarBought);
        string data = "cash=" + PlayerPrefs.GetInt(TOTAL_CASH_KEY, 0) + "\nrecord=" + GetRecord() + "\ncars=" + string.Join(",", cars);
        File.WriteAllText(Application.persistentDataPath + "dataStuff.myData", data);
    }
}
