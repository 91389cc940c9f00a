/*
 * A base view for score labels. Subclasses pass a string to SetText, which writes it into the
 * required Text component.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.GameplayUI.Score
{
    [RequireComponent(typeof(Text))]
    public class ScoreView : View
    {
        protected void SetText(string text)
        {
            GetComponent<Text>().text = text;
        }
    }
}
