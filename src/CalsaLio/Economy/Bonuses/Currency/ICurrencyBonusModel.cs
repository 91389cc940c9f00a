/*
 * The contract for the currency bonus: its amount, its collect and status signals, and Init,
 * RefreshStatus and Collect.
 */
namespace CalsaLio.Economy.Bonuses.Currency
{
    public interface ICurrencyBonusModel
    {
        CollectCurrencyBonusSignal OnCollect { get; }
        OnCurrencyBonusStatusSignal OnStatusChanged { get; }
        int Amount { get; }
        void Init();
        void RefreshStatus();
        void Collect();
    }
}
