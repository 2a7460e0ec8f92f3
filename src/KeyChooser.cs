using UnityEngine;

/// <summary>
/// Shows the key of each bought car; keys are ordered as CarDefinitions.CarEnum.
/// </summary>
public class KeyChooser : MonoBehaviour
{
    [SerializeField] GameObject[] keys;

    public void Refresh()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i].SetActive(Singleton<PrefsDataFacade>.Instance.IsCarBought((CarDefinitions.CarEnum)i));
        }
    }
}
