/*
 * Writes text, or a time span formatted as hours:minutes:seconds, into the Text component on the
 * same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Utils.UI
{
    [RequireComponent(typeof(Text))]
    public class TimerField : MonoBehaviour
    {
        public void SetTime(TimeSpan time)
        {
            // TotalHours keeps whole days in the hour field, so 1 day 2 h 5 min shows as 26:05:00.
            SetText(string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds));
        }

        public void SetText(string text)
        {
            GetComponent<Text>().text = text;
        }
    }
}
