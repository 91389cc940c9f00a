/*
 * Registers two developer-menu actions: one toggles the always-continue flag, and the other
 * deactivates every object that carries a Deactivable component.
 */
using UnityEngine;
using UnityEngine.Events;

using CalsaLio.API;

namespace H.Games.DuneRacer.Customizing
{
    public class GameCustomizing : MonoBehaviour
    {
        UnityAction onAlwaysContinueClicked = null;
        UnityAction onGreenScreenClicked = null;

        [SerializeField] bool alwaysContinue = false;

        public bool AlwaysContinue => alwaysContinue;

        void Start()
        {
            // OnEnable runs before Start, so both action fields already hold their handlers when
            // they are registered here.
            HApi.Development.AddCustomDevAction("Always continue", onAlwaysContinueClicked);
            HApi.Development.AddCustomDevAction("Green screen", onGreenScreenClicked);
        }

        void OnEnable()
        {
            onAlwaysContinueClicked += ProcessAlwaysContinueClicked;
            onGreenScreenClicked += ProcessGreenScreenClicked;
        }

        void OnDisable()
        {
            onAlwaysContinueClicked -= ProcessAlwaysContinueClicked;
            onGreenScreenClicked -= ProcessGreenScreenClicked;
        }

        void ProcessAlwaysContinueClicked()
        {
            alwaysContinue = !alwaysContinue;
        }

        void ProcessGreenScreenClicked()
        {
            // Searches the loaded scene for active Deactivable components and turns each owner
            // object off; objects that are already inactive are not found.
            var deactivables = GameObject.FindObjectsOfType<Deactivable>();

            foreach (var deactivable in deactivables)
            {
                deactivable.Deactivate();
            }
        }
    }
}
