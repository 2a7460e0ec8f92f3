/*
 * Removes its GameObject on Awake in non-debug builds, so everything under it exists only in debug
 * builds.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugMode : MonoBehaviour 
{

    private void Awake()
	{

		if(!Debug.isDebugBuild)
		{			
			Destroy(gameObject);
		    return;
		}

	}

    private void Update()
    {
        if( !Debug.isDebugBuild)
        {
            return;
        }

    }

}
