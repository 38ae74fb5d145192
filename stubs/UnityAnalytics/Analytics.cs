// Stand-in for Unity Analytics (UnityEngine.Analytics), a service that can't be had here: each
// event, user detail and transaction is written to the log and answered Ok.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            return Log("event " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + "}");
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            return Log("user birth year " + birthYear);
        }

        public static AnalyticsResult SetUserGender(string gender)
        {
            return Log("user gender " + gender);
        }

        public static AnalyticsResult SetUserId(string userId)
        {
            return Log("user id " + userId);
        }

        public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            // The receipt and signature are dropped in this stub, unlike Unity Analytics, which
            // sends them with the transaction.
            return Log("transaction " + productId + " " + amount + " " + currency);
        }

        private static AnalyticsResult Log(string text)
        {
            Debug.Log("Analytics: " + text);
            return AnalyticsResult.Ok;
        }
    }
}
