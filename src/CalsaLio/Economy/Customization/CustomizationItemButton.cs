/*
 * Shop button for one customization item. The window constructor calls Initialize with the
 * category and item ids, which builds the ID and raises OnInitialization. The mediator answers by
 * calling SetView, SetCurrentlyActive and SetRetentionBonusStatus. The Price and IsUnlocked
 * setters have side effects that keep the price group, the retention bonus panel and, in the Train
 * game, the task label in step with the model.
 */
using CalsaLio.API;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Strange;
using CalsaLio.Utils;
using CalsaLio.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationItemButton : HButton
    {
        private int price;
        private bool isUnlocked;
        [Header("Item description objects")]
        [SerializeField]
        private GameObject itemDescriptionParent;

        [SerializeField]
        private Image itemIcon;

        [SerializeField]
        private GameObject priceGroup;

        [SerializeField]
        private Text priceField;

        [SerializeField]
        private GameObject currentlyActiveSign;
        [SerializeField]
        private GameObject txtTaskObj;

        [Header("Retention bonus objects")]
        [SerializeField]
        private GameObject retentionBonusParent;

        /// <summary>
        /// Set only by Initialize; the mediator's event handlers compare incoming ids against it.
        /// </summary>
        public CustomizationID ID { get; private set; }

        //model
        private int Price
        {
            get { return price; }
            set
            {
                price = value;
                priceField.text = price.ToString("0");
                RefreshPriceVisibility();
            }
        }

        public bool IsUnlocked
        {
            get { return isUnlocked; }
            set
            {
                isUnlocked = value;
                RefreshPriceVisibility();
                // Unlocking hides the bonus panel; a later SetRetentionBonusStatus call from the
                // mediator overrides this.
                SetRetentionBonusStatus(false);
            }
        }

        public event UnityAction<CustomizationID> OnInitialization;


        public void Initialize(string categoryID,string itemID)
        {
            ID = new CustomizationID { categoryID = categoryID, itemID = itemID };
            OnInitialization.Dispatch(ID);
        }

        //view methods

        public void SetView(Sprite icon, int price, bool unlocked)
        {

            SetIcon(icon);

            // Price is set before IsUnlocked, so its refresh may use the old unlock flag; the
            // IsUnlocked setter refreshes again and leaves the final state right.
            Price = price;
            IsUnlocked = unlocked;
        }
        private void RefreshPriceVisibility()
        {
            // Example: price 250 while locked shows the group; a price of 0, or an unlocked item,
            // hides it.
            var shouldShowPrice = Price > 0 && !IsUnlocked;
            priceGroup.SetActive(shouldShowPrice);
        }

        private void SetIcon(Sprite sprite)
        {
            itemIcon.sprite = sprite;
        }

        public void SetCurrentlyActive(bool isActive)
        {
            // A missing sign is only logged, so the button still works without it.
            if (currentlyActiveSign != null)
            {
                currentlyActiveSign.SetActive(isActive);
            }
            else
            {
                Debug.LogErrorFormat("Can't show currentlyActiveSign for {0} - {1}. Sign is null.", ID.categoryID, ID.itemID);
            }
        }

        public void SetRetentionBonusStatus(bool isBonus)
        {
            if (GameGroups.GameCtrl.instance.SelectGameNumber == (int)GameGroups.GameGroupGameType.Train)
            {
                // Train item ids must be integer strings, as int.Parse throws otherwise. Locked
                // items 1 to 5 show the task label: a locked "3" shows it, "6" does not.
                int itemID = int.Parse(ID.itemID);
                txtTaskObj.SetActive(itemID > 0 && itemID < 6 && !IsUnlocked);
            }
            // The bonus panel and the description replace each other, so exactly one of them is
            // active.
            bool shouldShowRetentionBonus = isBonus && !IsUnlocked;
            retentionBonusParent.SetActive(shouldShowRetentionBonus);
            itemDescriptionParent.SetActive(!shouldShowRetentionBonus);
        }
    }
}
