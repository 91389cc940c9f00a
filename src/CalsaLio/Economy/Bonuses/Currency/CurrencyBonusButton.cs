/*
 * A button that shows a currency bonus amount. Show and ShowWithDoubleBonus both write the amount,
 * set the double-bonus sign and activate the object. Hide deactivates the object.
 */
using CalsaLio.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Economy.Bonuses.Currency
{
    public class CurrencyBonusButton : HButton
    {
        [SerializeField]
        private Text amountField;

        [SerializeField]
        private GameObject doubleBonusSign;

        public void Show(int amount)
        {
            Show(amount, false);
        }

        public void ShowWithDoubleBonus(int amount)
        {
            Show(amount, true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Show(int amount, bool isDoubleBonus)
        {
            // The format "+{0:0}" turns 25 into "+25" and -3 into "-3".
            amountField.text = string.Format("+{0:0}", amount);
            doubleBonusSign.SetActive(isDoubleBonus);
            gameObject.SetActive(true);
        }
    }
}
