/*
 * Sets up a shop button for one power-up type from its display data and its config. On click, it
 * buys the power-up with soft currency during gameplay.
 */
using CalsaLio.API;
using Game.Code.Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Code.Gameplay.PowerUps
{
    public class PowerupButton : MonoBehaviour
    {
        [SerializeField] private PowerupType type;
        [SerializeField] private Image icon;
        [SerializeField] private TextMeshProUGUI description;
        [SerializeField] private TextMeshProUGUI price;

        private PowerupConfig config;

        private void Awake()
        {
            // Display data and price config are looked up separately by type, from GameplayCore's
            // power-up list and from the game config.
            PowerupData data = GameplayCore.Powerups.PowerupList.Find(x => x.Type == type);
            config = GameplayCore.Instance.GameConfig.PowerupList.Find(x => x.Type == type);

            icon.sprite = data.Icon;
            GetComponent<Image>().color = data.buttonColor;
            GetComponent<Outline>().effectColor = data.outlineColor;
            description.text = data.Descriprion;
            price.text = config.Price.ToString();
            GetComponent<Button>().onClick.AddListener(Buy);
        }

        private void Buy()
        {
            // The && skips SpendSoftCurrency outside gameplay, so no currency is spent then. The
            // power-up is activated only if spending succeeds.
            if (GameplayCore.Instance.IsInGameplay && HApi.Economy.SpendSoftCurrency(config.Price))
            {
                GameplayCore.Instance.OnPowerupActivated(type);
            }
        }
    }
}
