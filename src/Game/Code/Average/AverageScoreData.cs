/*
 * Save record holding the score total and game count; ShowInInspector exposes both in the Odin
 * inspector.
 */
using Sirenix.OdinInspector;
using System;

namespace Game.Code.Average
{
    [Serializable]
    public class AverageScoreData
    {
        [ShowInInspector] public int TotalScore;
        
        [ShowInInspector] public int GamesCount;
    }
}
