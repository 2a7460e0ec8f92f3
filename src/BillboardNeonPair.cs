/*
 * Each time the object is enabled, deactivates all its direct children and then reactivates one
 * picked with RandomElement, so one child at random stays active.
 */
using System.Collections.Generic;
using UnityEngine;

public class BillboardNeonPair : MonoBehaviour
{
    void OnEnable()
    {
        List<Transform> elements = new List<Transform>();
        foreach (Transform element in transform)
        {
            elements.Add(element);
            element.gameObject.SetActive(false);
        }
        elements.RandomElement().gameObject.SetActive(true);
    }
}
