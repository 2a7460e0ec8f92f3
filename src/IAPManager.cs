/*
 * Holds a purchase event, empty by default so it can be invoked without a null check.
 */
using System;

public static class IAPManager
{
    public static Action OnPurchased = () => { };
}
