/*
 * Contract for saving and loading typed objects, with one slot per type.
 */
namespace CalsaLio.Save
{
    public interface ICustomSaveModel
    {
        T GetCustom<T>() where T : new();
        void SetCustom<T>(T obj);
    }
}
