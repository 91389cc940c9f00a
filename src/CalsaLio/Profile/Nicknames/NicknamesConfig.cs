/*
 * Config asset that builds random nicknames from a name list plus an optional number suffix. It
 * can also refill the name list from a comma-separated text resource.
 */
using System.Collections.Generic;
using System.Linq;
using CalsaLio.Config;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CalsaLio.Profile.Nicknames
{
    [CreateAssetMenu(fileName = "NicknamesConfig.asset", menuName = "CalsaLio/Social/NicknamesConfig")]
    public class NicknamesConfig : AbstractConfig
    {
        #region Fields

        [SerializeField]
        private List<string> nicknames;

        [SerializeField]
        private int minNumberSuffix;

        [SerializeField]
        private int maxNumberSuffix;

        #endregion


        #region Nickname generation

        public string GetRandomNickname()
        {
            string nickname = string.Empty;
            
            if (nicknames.Count > 0)
            {
                nickname += nicknames[Random.Range(0, nicknames.Count)];
            }

            if (minNumberSuffix < maxNumberSuffix)
            {
                // Integer Random.Range excludes the maximum. With a min of 1 and a max of 100 the
                // suffix runs from 1 to 99, giving for example "Ace 42", and an empty name list
                // yields " 42".
                nickname += $" {Random.Range(minNumberSuffix, maxNumberSuffix)}";
            }

            return nickname;
        }

        [ContextMenu("LoadFromFile")]
        public void LoadFromFile()
        {
            TextAsset file = Resources.Load("NicknamesList") as TextAsset;
            
            if (file == null)
            {
                return;
            }
            
            // Each comma-separated entry is trimmed of whitespace and then of quotes, and empty
            // entries are dropped, so the text "Ace", "Bolt", yields Ace and Bolt.
            nicknames = file.text
                .Split(',')
                .Select(q => q.Trim().Trim('"'))
                .Where(q => !string.IsNullOrEmpty(q))
                .ToList();
        }

        #endregion
    }
}
