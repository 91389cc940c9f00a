/*
 * Fills a customization window with one category view per configured category and one item button
 * per item. Construct reads category and item ids from the selected game type's economy config at
 * once, then hands building to a coroutine that spreads instantiation over frames. Each button
 * gets Initialize after a frame wait, which starts the item mediator's refresh.
 */
using CalsaLio.Config;
using CalsaLio.Windows.Factory;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Economy.Train;
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace CalsaLio.Economy.Customization
{
    public class CustomizationWindowConstructor : IWindowConstructor<CustomizationWindow>
    {
        [Inject]
        private IConfigService configService;

        public void Construct(CustomizationWindow window)
        {
            Dictionary<string, List<string>> customizationIds = GetCustomizationIds();
            CoroutineManager.StartCoroutine(Build(window, customizationIds));
        }

        private Dictionary<string, List<string>> GetCustomizationIds()
        {
            List<CustomizationCategoryData> customization = new List<CustomizationCategoryData>();
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train:
                    customization = configService.GetConfig<CalsaLio.Economy.Train.EconomyConfig>().itemCategories;
                    break;
                case GameGroups.GameGroupGameType.Highway:
                    customization = configService.GetConfig<CalsaLio.Economy.Highway.EconomyConfig>().itemCategories;
                    break;
                case GameGroups.GameGroupGameType.HillRacer:
                    customization = configService.GetConfig<CalsaLio.Economy.HillRacer.EconomyConfig>().itemCategories;
                    break;
                case GameGroups.GameGroupGameType.AirTraffic:
                    customization = configService.GetConfig<CalsaLio.Economy.AirTraffic.EconomyConfig>().itemCategories;
                    break;
                default:
                    break;
            }
            // A game type with no case leaves the list empty, so nothing is built, and duplicate
            // category ids make ToDictionary throw. Example: category A with items 1 and 2 and
            // category B with item 3 give {A:[1,2], B:[3]}.
            return customization.ToDictionary(q => q.id, q => GetItemsIds(q.items));
        }

        private List<string> GetItemsIds(IEnumerable<CustomizationItemData> itemsData)
        {
            return itemsData.Select(q => q.id).ToList();
        }



        private IEnumerator Build(CustomizationWindow window, Dictionary<string, List<string>> customizationIds)
        {
            bool isFirstCategory = true;
            foreach (KeyValuePair<string, List<string>> categoryEntry in customizationIds)
            {

                // Separators go between categories, not before the first: three categories get two
                // lines.
                if (isFirstCategory)
                {
                    isFirstCategory = false;
                }
                else
                {
                    Object.Instantiate(window.breakingLinePrefab, window.listTransform);
                }
                // Waiting a frame before each category keeps a single frame from doing all the
                // instantiation.
                yield return null;

                var categoryView = Object.Instantiate(window.itemsCategoryPrefab, window.listTransform);
                var categoryId = categoryEntry.Key;
                var itemIds = categoryEntry.Value;
                yield return BuildCategory(categoryView, categoryId, itemIds);
            }
        }

        private IEnumerator BuildCategory(CustomizationCategoryView categoryView, string categoryId, IEnumerable<string> itemIds)
        {
            yield return null;

            foreach (var itemId in itemIds)
            {
                yield return CreateItemButton(categoryView, categoryId, itemId);
            }
        }

        private IEnumerator CreateItemButton(CustomizationCategoryView categoryView, string categoryId, string itemId)
        {
            if (IsDataItemToInstantiateValid(categoryView, categoryId, itemId))
            {
                var itemButton = Object.Instantiate(categoryView.itemButtonPrefab, categoryView.transform);
                // Initialize runs one frame after the button is created; it raises
                // OnInitialization for whatever listens on the button.
                yield return null;
                itemButton.Initialize(categoryId, itemId);
            }
        }

        private static bool IsDataItemToInstantiateValid(CustomizationCategoryView categoryView, string categoryId, string itemId)
        {
            // A failed check logs the error and skips only this item; the other items are still
            // built.
            var isDataInvalid = categoryView == null || categoryView.itemButtonPrefab == null || categoryView.transform == null;
            if (isDataInvalid)
            {
                var errorMessage = $"Customisation cant create item: {categoryId} - {itemId}. One of elements is null\n";
                var errorDetails = categoryView == null ? "categoryView is null" : $"categoryView.itemButtonPrefab - {categoryView.itemButtonPrefab}, categoryView.transform - {categoryView.transform}";
                Debug.LogErrorFormat(errorMessage + errorDetails);
                return false;
            }
            return true;
        }
    }
}
