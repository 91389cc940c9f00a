/*
 * Checks the ChooChoo quest system and its pop-up. BootWithSave writes a QuestStatus as the custom
 * save, loses one game, reboots keeping the save and returns the new QuestController. The last
 * controller test shows progress is not kept before a game is finished. ShowTransition boots,
 * turns on the pop-up background and the progress bar, starts the transition between two
 * QuestDetails with the first two awards, and runs 2.1 s so it settles. The tests then read texts,
 * dots and icons off the bar.
 */
using System.Linq;
using CalsaLio.API;
using ChooChoo;
using ChooChoo.QuestSystem;
using GameGroups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.ChooChoo
{
    public class QuestTests
    {
        private static QuestController BootWithSave(QuestStatus status)
        {
            Fixture.Boot(GameGroupGameType.Train);
            HApi.Gameplay.SetCustomSave(status);
            // Losing once finishes a game, which the progress-keeping test shows is needed before
            // quest progress is saved.
            HApi.Gameplay.LoseGame();
            Fixture.Boot(GameGroupGameType.Train, true);
            return Object.FindObjectOfType<QuestController>();
        }

        [Fact]
        public void SessionProgressFromTheGameStartCompletesTheSavedQuestAndTheNextStartAdvancesToTheNextStreak()
        {
            QuestController quests = BootWithSave(new QuestStatus { QuestStreakIndex = 0, QuestIndex = 2, QuestProgress = 45 });
            Score.Instance.CurrentScore = 20;
            GameController.Instance.StartGame();
            // Only score gained since StartGame counts: 27 − 20 = 7 is added to the saved 45,
            // giving 52. That passes the goal of 50 and completes quest 2, the last one of streak
            // 0 (streak progress 2 of 2).
            Score.Instance.CurrentScore = 27;

            QuestDetails details = quests.FinalizeQuestSession();

            Assert.Equal(("获得50分", 50, 52, 2, 2), (details.Name, details.QuestGoal, details.QuestProgress, details.StreakProgress, details.StreakGoal));
            QuestStatus saved = HApi.Gameplay.GetCustomSave<QuestStatus>();
            // The save keeps streak 0, quest 2, progress 52 and an untaken award until the next
            // start.
            Assert.Equal((0, 2, 52, false), (saved.QuestStreakIndex, saved.QuestIndex, saved.QuestProgress, saved.AwardTaken));

            Fixture.Boot(GameGroupGameType.Train, true);
            quests = Object.FindObjectOfType<QuestController>();

            // The next start keeps the finished quest as the previous one and advances to the
            // following streak's first quest, with progress 0.
            Assert.Equal("获得50分", quests.PreviousQuestDetails.Name);
            QuestDetails next = quests.GetCurrentQuestSessionSummary();
            Assert.Equal(("获得100分", 0, 0, 1), (next.Name, next.QuestProgress, next.StreakProgress, next.StreakGoal));
        }

        [Fact]
        public void NextQuestFollowsInItsStreakThenTheNextStreakThenNone()
        {
            QuestController quests = BootWithSave(new QuestStatus());

            // From an empty save, one advance moves to the streak's second quest, so streak
            // progress is 1.
            quests.LoadNextQuest();
            Assert.Equal(("获得25分", 1), (quests.GetCurrentQuestSessionSummary().Name, quests.GetCurrentQuestSessionSummary().StreakProgress));
            for (int i = 0; i < 4; i++)
            {
                quests.LoadNextQuest();
            }
            // After four more advances no quest is left, and finishing a session returns null.
            Assert.False(quests.QuestsAvailable());
            Assert.Null(quests.FinalizeQuestSession());
        }

        [Fact]
        public void AllQuestsCompletedInTheSaveLeaveNoActiveQuest()
        {
            // Progress 200 on streak 1, quest 1 completes the last quest. No quest is active, but
            // its details remain readable.
            QuestController quests = BootWithSave(new QuestStatus { QuestStreakIndex = 1, QuestIndex = 1, QuestProgress = 200 });

            Assert.Null(quests.ActiveQuest());
            Assert.False(quests.QuestsAvailable());
            Assert.Equal("获得200分", quests.LastStreakLastQuestDetails().Name);
        }

        [Fact]
        public void BeforeTheFirstFinishedGameProgressIsNotKept()
        {
            Fixture.Boot(GameGroupGameType.Train);
            QuestController quests = Object.FindObjectOfType<QuestController>();
            // A Quest component is added on its own object, and one step runs its startup before
            // the game starts.
            new GameObject("QuestWithoutSubject").AddComponent<Quest>();
            PlayerLoop.Step();
            GameController.Instance.StartGame();
            Score.Instance.CurrentScore = 8;

            // The session still reports 8 points. Quests are not activated yet, so nothing is
            // written to the save.
            Assert.Equal(8, quests.FinalizeQuestSession().QuestProgress);
            Assert.False(quests.QuestsActivated);
            Assert.Equal(0, HApi.Gameplay.GetCustomSave<QuestStatus>().QuestProgress);
        }

        private static (QuestPopUp, QuestProgressBar) ShowTransition(QuestDetails previous, QuestDetails current)
        {
            Fixture.Boot(GameGroupGameType.Train);
            QuestPopUp popUp = Object.FindObjectOfType<QuestPopUp>();
            QuestProgressBar bar = popUp.GetComponentInChildren<QuestProgressBar>(true);
            QuestAwards awards = popUp.GetComponent<QuestAwards>();
            // The pop-up's background and bar are switched on by hand because the test drives the
            // bar directly.
            popUp.ToggleBackground(true);
            bar.gameObject.SetActive(true);
            bar.ShowWindowWithTransition(previous, current, awards.GetAwardDetails(0).awardIcon, awards.GetAwardDetails(0).awardName,
                awards.GetAwardDetails(1).awardIcon, awards.GetAwardDetails(1).awardName);
            PlayerLoop.Run(2.1f);
            return (popUp, bar);
        }

        [Fact]
        public void StreakCompletedShowsTheAwardThenItsClaimOpensTheNextStreak()
        {
            (QuestPopUp popUp, QuestProgressBar bar) = ShowTransition(new QuestDetails("获得50分", 50, 52, 2, 2, 2), new QuestDetails("获得100分", 100, 0, 1, 0, 3));
            Transform dots = bar.GetComponentInChildren<ProgressWindowDots>().transform;

            Assert.Equal(("获得50分", "已达成!", "获取"), (Fixture.Text(bar, "Title"), Fixture.Text(bar, "Message"), Fixture.Text(bar, "Confirm/Label")));
            Assert.Equal("蒸汽机车", Fixture.Text(bar, "RewardTitle"));
            Assert.Equal("SteamTrain", bar.GetComponentInChildren<QuestRewardIcon>().GetComponent<Image>().sprite.name);
            // The bar stands at 600 high for a completed streak, against 0 for a quest inside a
            // streak.
            Assert.Equal(600f, bar.transform.Find("Bar").GetComponent<RectTransform>().sizeDelta.y);
            Assert.Equal(new[] { "DotComplete", "DotComplete", "DotNotComplete", "DotCompleteWithEffect" },
                dots.Cast<Transform>().Select(t => t.name.Replace("(Clone)", "")).ToArray());
            // Dots sit 75 apart, and the effect dot lies over the third position at 75.
            Assert.Equal(new[] { -75f, 0f, 75f, 75f }, dots.Cast<Transform>().Select(t => ((RectTransform)t).anchoredPosition.x).ToArray());

            // Claiming shows the glow and plays an "Award" clip after one step. After 2 s the bar
            // shows the next streak's first quest with two empty dots, and the background stays
            // on.
            Fixture.Click(bar.GetComponentInChildren<Button>());
            PlayerLoop.Step();
            Assert.True(Fixture.Active(bar, "Glow"));
            Assert.Contains(Object.FindObjectsOfType<AudioSource>(), s => s.clip != null && s.clip.name.StartsWith("Award"));
            PlayerLoop.Run(2f);

            Assert.True(bar.gameObject.activeSelf);
            Assert.Equal(("获得100分", "0/100", "OK"), (Fixture.Text(bar, "Title"), Fixture.Text(bar, "Message"), Fixture.Text(bar, "Confirm/Label")));
            Assert.Equal("子弹头列车", Fixture.Text(bar, "RewardTitle"));
            Assert.Equal("BulletTrain", bar.GetComponentInChildren<QuestRewardIcon>().GetComponent<Image>().sprite.name);
            Assert.Equal(new[] { "DotNotComplete", "DotNotComplete" }, dots.Cast<Transform>().Select(t => t.name.Replace("(Clone)", "")).ToArray());
            Assert.True(Fixture.Active(popUp, "Background"));
        }

        [Fact]
        public void QuestCompletedInsideTheStreakShowsTheNextQuestAndOkClosesThePopUp()
        {
            (QuestPopUp popUp, QuestProgressBar bar) = ShowTransition(new QuestDetails("获得10分", 10, 12, 2, 0, 0), new QuestDetails("获得25分", 25, 0, 2, 1, 1));

            Assert.Equal(("获得25分", "0/25", "OK"), (Fixture.Text(bar, "Title"), Fixture.Text(bar, "Message"), Fixture.Text(bar, "Confirm/Label")));
            // A quest changing within its streak plays the title-change animation.
            Assert.Equal("QuestTitleChanged", bar.transform.Find("Title").GetComponent<Animator>().playedState);
            Assert.Equal(0f, bar.transform.Find("Bar").GetComponent<RectTransform>().sizeDelta.y);

            // Confirming with OK closes the bar and the pop-up background within 0.5 s.
            Fixture.Click(bar.GetComponentInChildren<Button>());
            PlayerLoop.Run(0.5f);

            Assert.False(bar.gameObject.activeSelf);
            Assert.False(Fixture.Active(popUp, "Background"));
        }
    }
}
