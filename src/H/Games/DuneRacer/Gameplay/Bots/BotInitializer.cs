/*
 * Gives bots a speed and a skin. Skins are drawn at random without repeats from every skin in the
 * category except the player's active one.
 */
using System.Collections.Generic;
using UnityEngine;

using H.Games.DuneRacer.Configs.Store.Categories;
using H.Games.DuneRacer.Core;
using H.Games.DuneRacer.Maths;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class BotInitializer : MonoBehaviour
    {
        [Header("Bot Settings")]
        [SerializeField] FloatRange speedRange = new FloatRange(5f, 10f);
        [SerializeField] SkinCategoryConfig skinCategoryConfig = null;

        List<int> availableSkins = null;

        void Awake()
        {
            availableSkins = new List<int>(skinCategoryConfig.NumOfItems);
        }

        public void Init()
        {
            // Refills the pool with every skin index whose id differs from the player's active
            // skin id.
            availableSkins.Clear();

            string playerSkinId = CalsaLio.API.HApi.Economy.GetActiveCustomizationItemID(skinCategoryConfig.Name);

            for (int i = 0; i < skinCategoryConfig.NumOfItems; ++i)
            {
                var skinConfig = skinCategoryConfig.GetItem(i);

                if (playerSkinId != skinConfig.Id)
                {
                    availableSkins.Add(i);
                }
            }
        }

        public void InitWithIndexedSpeed(BotController bot, int index, int size)
        {
            // Spreads speeds evenly upward from Min without reaching Min + Width. With Min 5,
            // Width 5 and size 4, indices 0 to 3 give 5, 6.25, 7.5 and 8.75.
            float speed = speedRange.Min + (speedRange.Width * index / size);
            var config = skinCategoryConfig.GetItem(PullNextIndex());

            bot.Init(speed, config);
        }

        public void InitWithRandomSpeed(BotController bot)
        {
            float speed = speedRange.GetRandom();
            var config = skinCategoryConfig.GetItem(PullNextIndex());

            bot.Init(speed, config);
        }

        int PullNextIndex()
        {
            // Once every skin has been handed out the pool is refilled, so a skin repeats only
            // after all of them have been used.
            if (availableSkins.Count <= 0)
            {
                Init();
            }

            int index = Random.Range(0, availableSkins.Count);
            int skinIndex = availableSkins[index];
            availableSkins.RemoveAt(index);

            return skinIndex;
        }
    }
}
