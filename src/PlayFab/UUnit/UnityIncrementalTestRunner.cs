using System;
using System.Diagnostics;

namespace PlayFab.UUnit
{
    /// <summary>
    /// test runner that can be called once per frame in update
    /// </summary>
    public class UnityIncrementalTestRunner : UnityEngine.MonoBehaviour
    {
        UUnitTestSuite suite = new UUnitTestSuite();

        public void Start()
        {
            // discover tests through reflection
            this.suite.FindAndAddAllTestCases(typeof(UUnitTestCase));
        }

        public void Update()
        {            
            // One test runs per frame. A true result ends the run: the summary is logged and this
            // object is destroyed, so Update is not called again.
            if (this.suite.RunOneTest())
            {
                var result = this.suite.GetResults();

                UnityEngine.Debug.Log(result.Summary());

                // destroy the gameobject running the test
                UnityEngine.Object.Destroy(this.gameObject);
            }
        }
    }
}
