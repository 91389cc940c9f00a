/*
 * Keeps the selected game number on a static instance. The number is turned into a name by casting
 * it to GameGroupGameType and taking the enum member's name.
 */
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
        }

        public string GetCurrentGameName()
        {
            return ((GameGroupGameType)SelectGameNumber).ToString();
        }
    }
}
