// Stand-in for the Android billing SDK's CmBillingAndroid. It answers unpaid: no billing id is
// activated, and every DoBilling reports "<id>|3" (failed) to the named object's method, as the
// SDK's message to Unity would. Only a test's own call (Pay, internal) makes it report a payment.
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public class CmBillingAndroid
{
    static CmBillingAndroid instance;
    public static CmBillingAndroid Instance { get { return instance ?? (instance = new CmBillingAndroid()); } }

    string resultCode = "3";

    /// <summary>For tests only: the next billings report paid ("0") or failed ("3").</summary>
    internal void Pay(bool paid) { resultCode = paid ? "0" : "3"; }

    public void InitializeApp() { }

    public bool GetActivateFlag(string billingIndex) { return false; }

    public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string callbackObject, string callbackMethod)
    {
        GameObject target = Host.ActiveObjects().Find(g => g.name == callbackObject);
        if (target != null) target.SendMessage(callbackMethod, billingIndex + "|" + resultCode);
    }

    public void ExitWithUI() { Host.Quit(); }
}
