namespace DominoRun
{
	using DominoRun.Data.Embedded;

    public static class StoreDataExtensions
    {
        public static string GetPlatformProductID(this StoreItemData storeData)
        {
            return storeData.AndroidID;
        }
    }
}
