using UnityEngine;

/// <summary>
/// Shows the selected car's key when the menu opens and after a purchase; keys are ordered as CarDefinitions.CarEnum.
/// </summary>
public class KeyChooser : MonoBehaviour
{
    [SerializeField] GameObject[] keys;

    void Start()
    {
        Refresh();
    }

    public void Refresh()
    {
        for (int i = 0; i < keys.Length; i++)
        {
            keys[i].SetActive(i == (int)PlayerPrefsAdapter.SelectedCar);
        }
    }
}
