/*
 * Saves and loads serializable objects as JSON in HPlayerPrefs, using one key per type name and
 * current game. A type with nothing saved yet comes back as a new default instance.
 */
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Save
{
    [UsedImplicitly]
    public class CustomSaveModel : ICustomSaveModel
    {
        #region Fields
        
        private const string PATH_PATTERN = nameof(CalsaLio) + "." + "CustomSave" + "." + "{0}";

        #endregion
        

        #region Public methods

        public T GetCustom<T>() where T : new()
        {
            string savePath = GetSavePath<T>();
            if (HPlayerPrefs.HasKey(savePath))
            {
                string jsonString = HPlayerPrefs.GetString(savePath);
                return JsonUtility.FromJson<T>(jsonString);
            }
            else
            {
                return new T();
            }
        }

        public void SetCustom<T>(T obj)
        {
            string jsonString = JsonUtility.ToJson(obj);
            string savePath = GetSavePath<T>();
            HPlayerPrefs.SetString(savePath, jsonString);
        }

        public string GetPathPatternKey()
        {
            return PATH_PATTERN + "_" + GameGroups.GameCtrl.instance.GetCurrentGameName();
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Example: for type Progress in a game named Foo the key is
        /// "CalsaLio.CustomSave.Progress_Foo", because the game suffix is appended before the type
        /// name is formatted in.
        /// </summary>
        private string GetSavePath<T>() => string.Format(GetPathPatternKey(), typeof(T).Name);

        #endregion
    }
}
