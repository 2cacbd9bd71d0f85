/*
 * Runs whole-game scenarios on a Device and checks both screen text and live singletons: offline
 * handling, the connection check, saving and notifications around a pause, the tutorial, menus and
 * the quit dialog, the debug panel, company calls and wrong-clock detection. The Engine collection
 * keeps these tests from running alongside the other engine tests, which share Player, SaveGame
 * and the notification list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Notices = Assets.SimpleAndroidNotifications.NotificationManager;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class SystemTests
    {
        /// <summary>
        /// One shared client; Send is synchronous, so Server blocks until the reply arrives.
        /// </summary>
        static readonly HttpClient http = new HttpClient();

        // A call to the server stand-in as the player whose token the game keeps.
        static string Server(HttpMethod method, string path, string body = null)
        {
            var request = new HttpRequestMessage(method, Device.ServerUrl + "/v1/" + path);
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            // Read from the save and decrypted on each call, so the token is that of the player
            // currently saved.
            request.Headers.Add("Authorization", "Bearer " + XORCipher.Decrypt(SaveGame.GetString("authToken")));
            // Only the body is returned; the status code is not checked.
            return http.Send(request).Content.ReadAsStringAsync().Result;
        }

        static Player Player => Singleton<Player>.Instance;

        [Fact]
        public void NoInternetPanelShowsWhileOfflineAndTheShopOpensOnceTheNetworkIsBack()
        {
            using var s = Device.NewPlayer();
            s.Restart();
            // Eight seconds let the game notice the loss, so the panel appears instead of the
            // shop.
            s.Run("network off", "wait 8", "call BuyingCrystalsPanel.Show");
            Assert.Contains("No internet connection(Clone)/Close [tap]", s.Screen());
            Assert.False(Singleton<NoInternetConnection>.Instance.isOnline);

            // By seven seconds the kept failure has run out, so after the panel is closed the shop
            // opens.
            s.Run("network on", "wait 7", "click No internet connection(Clone)/Close", "call BuyingCrystalsPanel.Show");
            var screen = s.Screen();
            Assert.DoesNotContain("No internet connection", screen);
            Assert.Contains("Kup kryształy", screen);
        }

        [Fact]
        public void AConnectionCheckSeesTheNetworkGoAtOnceButKeepsAFailureFiveSeconds()
        {
            using var s = new Device();
            bool? connected = null;
            // Cleared first, so a callback still missing after 0.2 seconds leaves null and fails
            // the assertion.
            void Check(string command)
            {
                s.Run(command);
                connected = null;
                InternetConnectionChecker.CheckConnection(result => connected = result);
                s.Run("wait 0.2");
            }
            Check("wait 0");
            Assert.True(connected);
            Check("network off");
            Assert.False(connected);
            // Still false: a failure is kept five seconds, and only the check after wait 5 sees
            // true.
            Check("network on");
            Assert.False(connected);
            Check("wait 5");
            Assert.True(connected);
        }

        [Fact]
        public void PauseSavesTheGameAndSchedulesNotificationsWhichResumeCancels()
        {
            using var s = Device.NewPlayer();
            // 5000 on top of the starting 10 000 gives the 15 000 expected after the reload below.
            s.Run("call Testing.AddMoney 5000", "pause");
            Assert.Contains(Notices.Scheduled, n => n.Title == "Fabryka czeka" && n.Delay == TimeSpan.FromDays(3));
            s.Run("resume");
            Assert.Empty(Notices.Scheduled);

            // A second Host on the same saved data acts like the app killed while paused: it loads
            // the money written at pause, and its quit schedules notifications again.
            var killedWhilePaused = new Host(s.Data, TextWriter.Null);
            killedWhilePaused.Execute("wait 8");
            Assert.Equal(15000UL, Player.money);
            killedWhilePaused.Execute("quit");
            Assert.NotEmpty(Notices.Scheduled);
        }

        [Fact]
        public void TutorialStepsShowByPlayHideByATapAndCanBeSkipped()
        {
            using (var s = Device.NewPlayer())
            {
                // Building stand 1 leads to the assistant's message; a tap on it hides every
                // tutorial element and records the step as shown.
                Assert.Contains("Tutorial/skipButton [tap]", s.Screen());
                s.Run("click Stand 1/createStandButton", "wait 1", "click Construct button", "wait 8");
                Assert.Contains("Assistant animation(Clone)/Message: Brawo!", s.Screen());
                s.Run("click Assistant animation(Clone)/Message", "wait 0.1");
                Assert.DoesNotContain("Tutorial/", s.Screen());
                Assert.Contains(TutorialStep.BuildingOfStand1, Player.tutorialData.shownTutorials);
            }
            using (var s = Device.NewPlayer())
            {
                // Skipping at once: after the same build no tutorial shows and the saved tutorial
                // JSON has skip set to true.
                s.Run("click skipButton", "click Stand 1/createStandButton", "wait 1", "click Construct button", "wait 8");
                Assert.DoesNotContain("Tutorial/", s.Screen());
                Assert.True(JObject.Parse(SaveGame.GetString("tutorial"))["skip"].Value<bool>());
            }
        }

        [Fact]
        public void MapMenusZoomAndTheQuitDialog()
        {
            using var s = Device.NewPlayer();
            s.Run("call Menu.MapButton");
            Assert.Contains("Panels/Map/PanelBackgroundDarker(Clone)/Text: Uwaga!", s.Screen());
            s.Run("click Map(Clone)/Close", "wait 1");
            Assert.DoesNotContain("Uwaga!", s.Screen());

            var menu = Singleton<Menu>.Instance;
            var left = menu.leftMenu.transform.localPosition.x;
            var right = menu.rightMenu.transform.localPosition.x;
            // The side panels slide out 74.5 units each way, and the left panel's visible and
            // hidden buttons swap.
            s.Run("call Menu.MoveLeftPanel", "call Menu.MoveRightPanel", "wait 1");
            Assert.Equal(left - 74.5f, menu.leftMenu.transform.localPosition.x);
            Assert.Equal(right + 74.5f, menu.rightMenu.transform.localPosition.x);
            Assert.False(menu.leftMenuVisibleButton.activeSelf);
            Assert.True(menu.leftMenuHiddenButton.activeSelf);

            // Two steps in and one out leave a net step in, which must land on orthographic size
            // 4.5.
            s.Run("call CameraSettings.ZoomIn", "call CameraSettings.ZoomIn", "call CameraSettings.ZoomOut");
            Assert.Equal(4.5f, Camera.main.orthographicSize);

            // No closes the dialog without quitting; the second Escape reopens it and Yes quits.
            s.Run("key Escape", "click No", "wait 1");
            Assert.DoesNotContain("Leaving game panel", s.Screen());
            s.Run("key Escape");
            Assert.Contains("Leaving game panel(Clone)/Yes [tap]", s.Screen());
            s.Run("click Yes");
            Assert.True(s.Host.Quitted);
            // The flag is static and would outlast this test, so it is cleared here.
            LeavingGame.gameWasClosed = false;
        }

        [Fact]
        public void DebugPanelActions()
        {
            using var s = Device.NewPlayer();
            s.Run("call Testing.AddMoney 5000", "call Testing.AddCrystals 7", "call Testing.AddPrestige");
            // 10 000 + 5 000 money, 25 + 7 crystals and one prestige level.
            Assert.Equal((15000UL, 32L, 1), (Player.money, Player.crystals, Player.prestige));

            s.Run("call Testing.BuildAllStands", "call Testing.EmployAllWorkers", "call Testing.AddCars 2", "wait 3", "call Testing.HideShowButtons");
            Assert.All(Singleton<ProductionController>.Instance.stands, stand => Assert.True(stand.WasBuilt()));
            Assert.Equal(6, HumanResources.data.employedWorkers.Count);
            Assert.Equal(2, Singleton<Parking>.Instance.parkingCars.Count);
            var screen = s.Screen();
            Assert.Contains("Testing/Container/Hide buttons/Text: Show buttons", screen);
            Assert.DoesNotContain("Testing/Container/Error(Clone)", screen);

            try
            {
                // The finally resets the static stage flag even if the check fails, so later tests
                // do not start on stage.
                Assert.Contains("Testing/apiText: stage", s.Run("call Testing.ToggleApi", "wait 3", "screen"));
            }
            finally
            {
                ApiManager.stage = false;
            }
            Assert.Contains("LoginManager/submitButton", s.Run("call Testing.ResetSavegame", "wait 2", "screen"));
        }

        [Fact]
        public void CompanyCallsReachTheServerWhileTheirButtonsStayHidden()
        {
            using var s = Device.NewPlayer();
            Assert.All(Singleton<Menu>.Instance.GetButtonsThatAreAlwaysToBeTurnedOff(), button => Assert.False(button.activeSelf));
            var api = Singleton<ApiManager>.Instance;
            // A random suffix avoids clashing with companies left by earlier runs on the same
            // server.
            var company = "Firm" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // Counts success callbacks: register, description and mini-game result make 3, the
            // dissolve makes 4; the upgrade saves pass none.
            var done = 0;
            api.RegisterCompany(company, () => done++, null, null);
            // Lets registration reach the server before the company name is reloaded from it.
            s.Run("wait 1", "call Player.TryToLoadCompanyNameFromServer", "wait 2");
            Assert.Equal(company, Player.company);

            api.SaveCompanyUpgrade(1, "Speed", 0, null, null);
            api.SaveCompanyUpgrade(3, "Power", 0, null, null);
            api.SetCompanyDescription(company, "Cars", () => done++, null, null);
            api.SetMiniGameResult(42, () => done++, null, null);
            JObject members = null, upgrades = null;
            s.Run("wait 1");
            api.GetCompanyMembers(result => members = result, null, null);
            api.GetCompanyUpgrades(result => upgrades = result, null, null);
            s.Run("wait 1");
            Assert.Equal(3, done);
            Assert.Equal(Player.nick, (string)members["members"][0]["nick"]);
            // Sorted, so the order the server lists them in does not matter.
            Assert.Equal("Power3,Speed1", string.Join(",", upgrades["upgrades"].Select(u => (string)u["name"] + u["level"]).OrderBy(u => u)));

            api.DissolveCommpany(() => done++, null, null);
            s.Run("wait 1");
            Assert.Equal(4, done);
            // Read straight from the server: dissolving leaves company_name null or empty.
            Assert.True(string.IsNullOrEmpty((string)JObject.Parse(Server(HttpMethod.Get, "players/" + Player.nick))["company_name"]));
        }

        [Fact]
        public void ThreeDetectionsOfAWrongClockAreSavedAndSent()
        {
            using var s = Device.NewPlayer();
            s.Run("pause", "resume", "wait 1");
            Assert.Equal(0, Player.detectionOfCheatingData.cheatingWasDetected);
            // With the server clock moved 7200 seconds, each of the three pause-resume cycles
            // counts one detection, which is saved and reported so the server flags the player.
            Server(HttpMethod.Put, "time", "{\"offset_seconds\": 7200}");
            try
            {
                s.Run("pause", "resume", "wait 1", "pause", "resume", "wait 1", "pause", "resume", "wait 1");
            }
            finally
            {
                // Restored in finally so later tests see no offset.
                Server(HttpMethod.Put, "time", "{\"offset_seconds\": 0}");
            }
            Assert.Equal(3, JObject.Parse(SaveGame.GetString("detectionOfCheating"))["cheatingWasDetected"].Value<int>());
            Assert.True(JObject.Parse(Server(HttpMethod.Get, "players/" + Player.nick))["is_cheater"].Value<bool>());
        }

        [Fact]
        public void AGameStartedBeforeTheLastStartCountsAsCheating()
        {
            using var s = Device.NewPlayer();
            var data = Player.detectionOfCheatingData;
            // A start date one day ahead makes the next real start earlier than the last one,
            // which counts as one detection.
            data.datesWhenGameStartedOrResumed.Add(DateTime.UtcNow.AddDays(1));
            Player.SaveDetectionOfCheating(data);
            s.Restart();
            s.Run("wait 8");
            Assert.Equal(1, Player.detectionOfCheatingData.cheatingWasDetected);
        }
    }
}
