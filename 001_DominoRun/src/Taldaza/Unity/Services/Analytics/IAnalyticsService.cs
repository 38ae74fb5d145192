namespace Taldaza.Unity.Services.Analytics
{
    /// <summary>
    /// User gender type
    /// </summary>
    public enum Gender 
    {
        /// <summary>
        /// Gender unknown
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male user
        /// </summary>
        Male = 1, 

        /// <summary>
        /// Female user
        /// </summary>
        Female = 2
    }

    /// <summary>
    /// Analytics event interface to enqueue analytics events
    /// </summary>
    public interface IAnalyticsEvent
    {
        /// <summary>
        /// Event name with just digits and characters.
        /// </summary>
        string Name { get; } 
    }

    /// <summary>
    /// Interface for the Unity Analytics service
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// Sends an analytics event
        /// </summary>
        /// <param name="analyticsEvent">analytics event</param>
        /// <returns>true on success otherwise false</returns>
        bool Send(IAnalyticsEvent analyticsEvent);

        /// <summary>
        /// Sets user birth year. Should only be used in UA1 implementations, where this was part of survey data.
        /// </summary>
        /// <param name="birthYear"></param>
        /// <returns>true on success otherwise false</returns>
        bool SetUserBirthYear(int birthYear);

        /// <summary>
        /// Sets user gender
        /// </summary>
        /// <param name="gender">user gender</param>
        /// <returns>true on success otherwise false</returns>
        bool SetUserGender(Gender gender);

        /// <summary>
        /// Sets user id
        /// </summary>
        /// <param name="userID">user id</param>
        /// <returns>true on success otherwise false</returns>
        bool SetUserID(string userID);

        /// <summary>
        /// Track an transaction
        /// </summary>
        /// <param name="productID">product ID</param>
        /// <param name="amount">amount</param>
        /// <param name="currency">currency</param>
        /// <returns>true on success otherwise false</returns>
        bool Transaction(string productID, decimal amount, string currency);

        /// <summary>
        /// Track an transaction, in-app purchase only
        /// </summary>
        /// <param name="productID">product ID</param>
        /// <param name="amount">amount</param>
        /// <param name="currency">currency</param>
        /// <param name="receiptPurchaseData">in-app purchase receipt</param>
        /// <param name="signature">signature for in-app purchase receipt (required on Android platforms)</param>
        /// <returns>true on success otherwise false</returns>
        bool Transaction(string productID, decimal amount, string currency, string receiptPurchaseData, string signature);
    }
}
