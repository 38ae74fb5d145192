/*
 * Each call is forwarded to UnityEngine.Analytics and reports success only when the result is
 * AnalyticsResult.Ok.
 */
using System.Linq;
using UnityEngine.Analytics;

namespace Taldaza.Unity.Services.Analytics.Unity
{
    /// <summary>
    /// Sends analytics to Unity Analytics. An event's public properties, except its name, become
    /// the event data.
    /// </summary>
    public class UnityAnalyticsService : IAnalyticsService
    {
        public bool Send(IAnalyticsEvent analyticsEvent)
        {
            // This reads the public properties of the event's runtime type, so properties a
            // subclass adds are sent too. An event with Name, Score 12 and Level 3 sends Score 12
            // and Level 3 as the data of an event called by its Name.
            var eventData = analyticsEvent.GetType().GetProperties()
                .Where(p => p.Name != "Name")
                .ToDictionary(p => p.Name, p => p.GetValue(analyticsEvent, null));

            return UnityEngine.Analytics.Analytics.CustomEvent(analyticsEvent.Name, eventData) == AnalyticsResult.Ok;
        }

        public bool SetUserBirthYear(int birthYear)
        {
            return UnityEngine.Analytics.Analytics.SetUserBirthYear(birthYear) == AnalyticsResult.Ok;
        }

        public bool SetUserGender(Gender gender)
        {
            // The gender is sent as its enum member name.
            return UnityEngine.Analytics.Analytics.SetUserGender(gender.ToString()) == AnalyticsResult.Ok;
        }

        public bool SetUserID(string userID)
        {
            return UnityEngine.Analytics.Analytics.SetUserId(userID) == AnalyticsResult.Ok;
        }

        public bool Transaction(string productID, decimal amount, string currency)
        {
            // Records the purchase without receipt data or a signature.
            return Transaction(productID, amount, currency, null, null);
        }

        public bool Transaction(string productID, decimal amount, string currency, string receiptPurchaseData, string signature)
        {
            return UnityEngine.Analytics.Analytics.Transaction(productID, amount, currency, receiptPurchaseData, signature) == AnalyticsResult.Ok;
        }
    }
}
