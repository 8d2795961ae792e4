// Stand-in for the native Android billing plugin's events, which can't be had here. Billing is
// supported, and a purchase is cancelled unless a test's own call has set StoreKitBinding to pay:
// the store stand-in (StoreKitBinding) raises these events on Android.
using System;

public static class IABAndroidManager
{
    public static Action<bool> billingSupportedEvent;

    public static Action<string, string> purchaseSignatureVerifiedEvent;

    public static Action<string> purchaseSucceededEvent;

    public static Action<string> purchaseCancelledEvent;

    public static Action<string> purchaseFailedEvent;
}
