using UnityEngine;

namespace GameGroups
{
    public class GameCtrl : MonoBehaviour
    {
        public static GameCtrl instance;

        public int SelectGameNumber;

        private void Awake()
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public string GetCurrentGameName()
        {
            return ((GameGroupGameType)SelectGameNumber).ToString();
        }
    }
}
