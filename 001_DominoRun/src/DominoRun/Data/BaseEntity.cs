using System;

namespace DominoRun.Data
{
    /// <summary>
    /// Base of the game's entities: the stored ID.
    /// </summary>
    [Serializable]
    public class BaseEntity : Taldaza.Unity.Data.BaseEntity
    {
    }
}
