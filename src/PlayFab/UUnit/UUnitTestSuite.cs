using System;
using System.Collections.Generic;
using System.Reflection;

namespace PlayFab.UUnit
{
    public class UUnitTestSuite
    {
        public class Results
        {
            public int passed, failed, skipped;

            public string Summary()
            {
                return string.Format("{0} tests: {1} passed, {2} failed, {3} skipped", passed + failed + skipped, passed, failed, skipped);
            }
        }

        readonly Queue<KeyValuePair<object, MethodInfo>> tests = new Queue<KeyValuePair<object, MethodInfo>>();
        readonly Results results = new Results();

        public void FindAndAddAllTestCases(Type baseType)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsAbstract || !type.IsSubclassOf(baseType))
                        continue;
                    object instance = Activator.CreateInstance(type);
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    {
                        if (method.IsDefined(typeof(UUnitTestAttribute), true))
                            tests.Enqueue(new KeyValuePair<object, MethodInfo>(instance, method));
                    }
                }
            }
        }

        public bool RunOneTest()
        {
            if (tests.Count == 0)
                return true;
            var test = tests.Dequeue();
            try
            {
                test.Value.Invoke(test.Key, null);
                results.passed++;
            }
            catch (Exception e)
            {
                if (e is UUnitSkipException || e.InnerException is UUnitSkipException)
                    results.skipped++;
                else
                    results.failed++;
            }
            return tests.Count == 0;
        }

        public Results GetResults()
        {
            return results;
        }
    }
}
