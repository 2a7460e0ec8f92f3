/*
 * On Awake, compares the world count from WorldOrder with the counts reported by BillboardSystem,
 * TrafficContainer and WeatherManager. Each mismatch logs an error, and the checks continue;
 * nothing else is stopped or corrected.
 */
using UnityEngine;

public class WorldDependentsCohesion : MonoBehaviour
{
    [SerializeField] WorldOrder worldOrder;
    
    [SerializeField] BillboardSystem billboardSystem;
    [SerializeField] TrafficContainer trafficContainer;
    [SerializeField] WeatherManager weatherManager;

    void Awake()
    {
        // WorldOrder's count is the reference every other component is checked against.
        var actualWorldAmount = worldOrder.GetWorldDependentAmount();
        
        if (actualWorldAmount != billboardSystem.GetWorldDependentAmount())
        {
            Debug.LogError(string.Format("Different amount of worlds({0}) in WorldOrder and BillboardSystem({1}) in trafficContainer",
                                         actualWorldAmount, billboardSystem.GetWorldDependentAmount()));
        }

        if (actualWorldAmount != trafficContainer.GetWorldDependentAmount())
        {
            Debug.LogError(string.Format("Different amount of worlds({0}) in WorldOrder and TrafficContainer({1}) in trafficContainer",
                                         actualWorldAmount, trafficContainer.GetWorldDependentAmount()));
        }

        if (actualWorldAmount != weatherManager.GetWorldDependentAmount())
        {
            Debug.LogError(string.Format("Different amount of worlds({0}) in WorldOrder and WeatherManager({1}) in weaterManager",
                                         actualWorldAmount, weatherManager.GetWorldDependentAmount()));
        }
    }
}
