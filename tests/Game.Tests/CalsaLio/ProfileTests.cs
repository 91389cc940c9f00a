/*
 * Checks the profile, the score and the leaderboard for a game. Score resets when a game starts.
 * Best score rises only when it is beaten, is shown as "Best N", is posted to the game's
 * leaderboard, and is kept per game type. The leaderboard window test seeds stored entries as JSON
 * in PlayerPrefs, boots without clearing them, and reads each row's child texts, markers and
 * sprites. The last test checks the generated name and avatar, nickname trimming, and avatar
 * selection.
 */
using System.Linq;
using CalsaLio.API;
using CalsaLio.GameplayUI;
using CalsaLio.Leaderboards.API.Data;
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Leaderboards.Implementation.Views;
using CalsaLio.Profile;
using CalsaLio.Profile.Avatars;
using CalsaLio.Profile.Nicknames;
using CalsaLio.Score;
using CalsaLio.Windows.Factory;
using GameGroups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

namespace Game.Tests.CalsaLio
{
    public class ProfileTests
    {
        [Fact]
        public void Score_ResetsWhenAGameStarts_BestRisesOnlyWhenBeaten_IsShownAndPostedToTheLeaderboard()
        {
            Fixture.Boot(GameGroupGameType.Train);
            IScoreModel score = Fixture.Get<IScoreModel>();
            IProfileModel profile = Fixture.Get<IProfileModel>();
            HApi.Gameplay.SetCurrentScore(9);
            HApi.Gameplay.StartGame();
            // The score of 9 set before StartGame is discarded, so the new game starts at 0.
            Assert.Equal(0, score.CurrentScore);

            HApi.Gameplay.SetCurrentScore(12);
            HApi.Gameplay.LoseGame();
            // Skipping the continue finishes the loss, which updates the best score and posts it.
            Fixture.Click(FindObjectOfType<SkipContinueButton>());

            Assert.Equal("Best 12", FindObjectOfType<BestScoreView>().GetComponent<Text>().text);
            LeaderboardNodeData node = Fixture.Get<ILeaderboardModel>().Nodes.Single();
            // With no other entries the board holds a single node: the player's own, with the
            // profile's nickname and avatar and score 12.
            Assert.Equal((profile.Nickname, profile.Avatar, 12L, true), (node.Nickname, node.Avatar, node.Score, node.IsMyNode));

            HApi.Gameplay.StartGame();
            HApi.Gameplay.SetCurrentScore(7);
            // 7 is below the best of 12, so the best stays at 12.
            HApi.Gameplay.LoseGame();
            Assert.Equal(12, HApi.Gameplay.GetBestScore());
            Fixture.Boot(GameGroupGameType.Highway, true);
            // Best score is per game, so Highway starts at 0.
            Assert.Equal(0, HApi.Gameplay.GetBestScore());
        }

        [Fact]
        public void LeaderboardWindow_ShowsPlacesNicknamesAvatarsAndScores_TrophyOnTheFirst_MyNodeMarked()
        {
            // Clearing first leaves the board holding only the two entries written under the Train
            // board key.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("CalsaLio.Leaderboards.Board_Train",
                "{\"nodes\":[{\"Nickname\":\"Ann\",\"Score\":30,\"Avatar\":1},{\"Nickname\":\"Bob\",\"Score\":10,\"Avatar\":2}]}");
            // Booting with true keeps the seeded entries in place.
            Fixture.Boot(GameGroupGameType.Train, true);
            HApi.Gameplay.SetCurrentScore(15);
            // Losing at 15 places the player between Ann's 30 and Bob's 10.
            HApi.Gameplay.LoseGame();

            FindObjectOfType<WindowFactory>().CreateWindow<LeaderboardWindow>().Show();
            LeaderboardNodeView[] nodes = FindObjectOfType<LeaderboardWindow>().GetComponentsInChildren<LeaderboardNodeView>(true);

            string me = Fixture.Get<IProfileModel>().Nickname;
            // Each row joins its Place, Nickname and Score texts. The avatar sprite is appended
            // only for rows without the "Me" marker, so the player's row, second, has no avatar
            // part.
            Assert.Equal(new[] { "1st Ann 30 Avatar1", "2nd " + me + " 15", "3rd Bob 10 Avatar2" }, nodes.Take(3).Select(q =>
                string.Join(" ", new[] { "Place", "Nickname", "Score" }.Select(f => Fixture.Text(q, f))) +
                (Fixture.Active(q, "Me") ? "" : " " + Fixture.Sprite(q, "Avatar"))));
            // The trophy is active on first place only.
            Assert.Equal(new[] { true, false, false }, nodes.Take(3).Select(q => Fixture.Active(q, "Trophy")));
            // Five node views exist, and only the three filled rows are active.
            Assert.Equal(new[] { true, true, true, false, false }, nodes.Select(q => q.gameObject.activeSelf));
        }

        [Fact]
        public void Profile_FirstStartPicksANameAndAvatar_EditsAreTrimmed_AndAnAvatarChoiceShowsEverywhere()
        {
            Fixture.Boot(GameGroupGameType.Highway);
            IProfileModel profile = Fixture.Get<IProfileModel>();
            // The first start picks one of six names followed by two digits, and an avatar index
            // from 0 to 5.
            Assert.Matches(@"^(Speedy|Rider|Comet|Rocket|Turbo|Pixel) \d\d$", profile.Nickname);
            Assert.InRange(profile.Avatar, 0, 5);

            Fixture.Click(FindObjectOfType<SettingsButton>());
            InputField input = FindObjectOfType<NicknameView>().GetComponent<InputField>();
            Assert.Equal(profile.Nickname, input.text);
            // Ending the edit stores the trimmed "Bob" and writes it back to the field.
            input.text = "  Bob ";
            input.onEndEdit.Invoke(input.text);
            Assert.Equal(("Bob", "Bob"), (profile.Nickname, input.text));
            // A whitespace-only name is rejected, and the field is reset to the current nickname.
            input.text = "   ";
            input.onEndEdit.Invoke(input.text);
            Assert.Equal(("Bob", "Bob"), (profile.Nickname, input.text));

            Fixture.Click(FindObjectOfType<AvatarsWindowButton>());
            // 0.2 s lets the avatars window open before its buttons are collected.
            PlayerLoop.Run(0.2f);
            ChooseAvatarButton[] avatars = FindObjectsOfType<ChooseAvatarButton>();
            Assert.Equal(6, avatars.Length);
            Fixture.Click(avatars[3]);

            Assert.Equal(3, profile.Avatar);
            // Only the chosen avatar shows its frame, and the current-avatar view switches to that
            // sprite.
            Assert.Equal(new[] { false, false, false, true, false, false }, avatars.Select(q => Fixture.Active(q, "Frame")));
            Assert.Equal("Avatar3", FindObjectOfType<CurrentAvatarView>().GetComponent<Image>().sprite.name);
        }
    }
}
