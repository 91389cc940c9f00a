/*
 * Contract for typed config lookup and for reloading all configs.
 */
namespace CalsaLio.Config
{
    public interface IConfigService
    {
        T GetConfig<T>() where T : AbstractConfig;
        void ResetConfigs();
    }
}
