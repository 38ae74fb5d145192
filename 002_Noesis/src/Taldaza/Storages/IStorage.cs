/*
 * Declares a store whose contents are loaded and saved through two calls.
 */
namespace Taldaza.Storages
{
    public interface IStorage
    {
        void Load();
        void Save();
    }
}
