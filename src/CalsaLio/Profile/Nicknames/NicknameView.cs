/*
 * Wraps the InputField on the same object. The field's end-of-edit event is passed on as OnInput
 * with the current text, and that subscription exists only while the component is enabled.
 * Nickname writes text into the field.
 */
using CalsaLio.Utils.Extensions;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CalsaLio.Profile.Nicknames
{
    [RequireComponent(typeof(InputField))]
    public class NicknameView : View
    {
        #region Fields

        private InputField nicknameInput;

        public event UnityAction<string> OnInput;

        #endregion
        

        #region Properties

        private InputField NicknameInput
        {
            get
            {
                if (nicknameInput == null)
                {
                    nicknameInput = GetComponent<InputField>();
                }
                
                return nicknameInput;
            }
        }

        public string Nickname
        {
            // Setting text from code does not raise onEndEdit, so writing the model's value here
            // does not feed back into OnInput.
            set => NicknameInput.text = value;
        }

        #endregion


        #region Life cycle

        private void OnEnable()
        {
            NicknameInput.onEndEdit.AddListener(OnEndEdit);
        }

        private void OnDisable()
        {
            NicknameInput.onEndEdit.RemoveListener(OnEndEdit);
        }


        #endregion

        
        #region On input

        private void OnEndEdit(string value)
        {
            OnInput.Dispatch(NicknameInput.text);
        }

        #endregion
    }
}
