/*
 * Displays one leaderboard row. The row's rank comes from its position among its siblings and is
 * set once in Awake. Refresh then fills in the nickname, avatar, score and current-player marker
 * from a LeaderboardNodeData and a sprite the caller supplies.
 */
using CalsaLio.Leaderboards.API.Data;
using CalsaLio.Utils;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Leaderboards.Implementation.Views
{
    public class LeaderboardNodeView : View
    {
        #region Fields
        
        [SerializeField] private GameObject trophy;
        [SerializeField] private GameObject currentPlayerSign;
        [SerializeField] private Image avatarImage;
        [SerializeField] private Text placeField;
        [SerializeField] private Text nicknameField;
        [SerializeField] private Text scoreField;

        #endregion


        #region Properties

        public int Index => transform.GetSiblingIndex();

        private int Place => Index + 1;

        #endregion


        #region Unity lifecycle

        protected override void Awake()
        {
            base.Awake();
            
            // Place is read only here, so the rank text and trophy show the sibling order at
            // Awake, and moving the row later does not update them. Example: the third child shows
            // place 3.
            SetPlace(Place);
        }

        #endregion


        #region Public methods

        public void Refresh(LeaderboardNodeData data, Sprite avatarSprite)
        {
            SetNickname(data.Nickname);
            SetAvatar(avatarSprite);
            SetScore(data.Score);
            SetMyNode(data.IsMyNode);
        }

        #endregion


        #region Private methods

        private void SetPlace(int place)
        {
            trophy.SetActive(place == 1);
            placeField.text = NumbersUtils.AddOrdinal(place);
        }

        private void SetNickname(string nickname)
        {
            nicknameField.text = nickname;
        }

        private void SetAvatar(Sprite sprite)
        {
            avatarImage.sprite = sprite;
        }

        private void SetScore(long score)
        {
            // The "0" format prints the whole number with no digit grouping, so 12345 becomes
            // "12345".
            scoreField.text = score.ToString("0");
        }

        private void SetMyNode(bool isMyNode)
        {
            currentPlayerSign.SetActive(isMyNode);
        }

        #endregion
    }
}
