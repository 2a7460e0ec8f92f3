/*
 * Declares UUnitSkipException, UUnitTestAttribute (which may only be applied to methods) and
 * UUnitTestCase, an empty abstract base class.
 */
using System;

namespace PlayFab.UUnit
{
    public class UUnitSkipException : Exception
    {
        public UUnitSkipException() : base()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class UUnitTestAttribute : Attribute
    {
        public UUnitTestAttribute()
        {
        }
    }

    public abstract class UUnitTestCase
    {
    }
}
