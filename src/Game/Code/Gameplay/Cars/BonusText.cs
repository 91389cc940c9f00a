/*
 * Writes the configured cash-car bonus, followed by a cash icon, into this car's label once on
 * wake.
 */
using Game.Code.Core;
using Game.Code.Utilities;
using TMPro;
using UnityEngine;

namespace Game.Code.Gameplay.Cars
{
    public class BonusText : MonoBehaviour
    {
        /// <summary>
        /// {0} takes CashCarBonus; the sprite tag makes TextMeshPro draw an inline icon.
        /// </summary>
        public const string BONUS = "+{0} <sprite name=\"cash_icon\">";

        [SerializeField]
        private TextMeshProUGUI bonusText = default;

        private void Awake()
        {
            print(string.Format(BONUS, GameplayCore.Instance.GameConfig.CashCarBonus));
            bonusText.text = string.Format(BONUS, GameplayCore.Instance.GameConfig.CashCarBonus);
        }
    }
}
