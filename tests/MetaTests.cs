using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class MetaTests
    {
        /// <summary>
        /// These are re-read on each access rather than cached, so after a Restart they return
        /// whatever instance is current then.
        /// </summary>
        static Player Player => Singleton<Player>.Instance;
        /// <summary>
        /// The token is stored under authToken through XORCipher; decrypting it gives the bearer
        /// value sent to the server.
        /// </summary>
        static string Token => XORCipher.Decrypt(SaveGame.GetString("authToken"));
        static string NewNick() => "M" + Guid.NewGuid().ToString("N").Substring(0, 10);
        /// <summary>
        /// Picks the stand by its number field, not by its position in the list.
        /// </summary>
        static Stand Stand1 => Singleton<ProductionController>.Instance.stands.First(s => s.number == 1);

        static JsonNode Server(string path, string token = null)
        {
            using var client = new HttpClient();
            if (token != null) client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            // GetStringAsync throws on a non-success status, so a missing player or a rejected
            // token fails the test here.
            return JsonNode.Parse(client.GetStringAsync(Device.ServerUrl + path).Result);
        }

        static JsonNode ServerPlayer() => Server("/v1/players/" + Player.nick, Token);

        static void Override(string nick, string json)
        {
            using var client = new HttpClient();
            // The response status is not checked; the override shows only through the game after a
            // Restart.
            client.PutAsync(Device.ServerUrl + "/v1/players/" + nick + "/admin_overrides", new StringContent(json, Encoding.UTF8, "application/json")).Wait();
        }

        /// <summary>
        /// Each matching node is deep-cloned because a System.Text.Json node can have only one
        /// parent, and adding the originals to the new array would throw.
        /// </summary>
        static JsonArray Reports(string nick) =>
            new JsonArray(Server("/v1/debug/error_reports").AsArray().Where(r => (string)r["nick"] == nick).Select(r => r.DeepClone()).ToArray());

        // The saved nick is the server's, the token is lost: the game logs the nick in again.
        [Fact]
        public void SavedNickWithoutTokenRegistersAgain()
        {
            using var s = Device.NewPlayer();
            var old = Token;
            // This button removes the saved auth token but keeps the nick, so the next start has
            // to log in or register again.
            s.Run("click Remove auth token(Clone)");
            s.Restart();
            s.Run("wait 6");
            // A different token after the restart shows the game obtained a new one for the same
            // nick.
            Assert.NotEqual(old, Token);
            Assert.Equal(Player.nick, (string)ServerPlayer()["nick"]);
            Assert.DoesNotContain("Problem with account", s.Screen());
        }

        // A saved nick the server can neither log in nor register opens the change-nick panel; a new nick takes its place.
        [Fact]
        public void NickTheServerRefusesOpensTheChangeNickPanel()
        {
            using var s = Device.NewPlayer();
            var taken = Player.nick;
            s.Run("click Remove auth token(Clone)");
            // A nick of three spaces is saved, which the server accepts neither for login nor for
            // registration.
            SaveGame.SaveString("nick", "   ");
            s.Restart();
            // The change-nick panel offers submit but no close button, so the player cannot
            // dismiss it.
            Assert.Contains("NoInternetConnection/Problem with account(Clone)/submitButton [tap]", s.Run("wait 6", "screen"));
            Assert.DoesNotContain("ButtonClose", s.Screen());
            Assert.Contains(Reports("   "), r => (string)r["description"] == "TokenInVersion102");
            // A nick already on the server is refused with an error message and the panel stays
            // open.
            Assert.Contains("errorText: Ten nick jest już zajęty.", s.Run("type nickInputField " + taken, "click submitButton", "wait 2", "screen"));
            var nick = NewNick();
            s.Run("type nickInputField " + nick, "click submitButton", "wait 2");
            Assert.DoesNotContain("Problem with account", s.Screen());
            Assert.Equal(nick, SaveGame.GetString("nick"));
            Assert.Equal(nick, (string)ServerPlayer()["nick"]);
        }

        // A nick the server does not know is registered anew, and the player's country, fans, prestige and earnings follow.
        [Fact]
        public void UnknownNickIsRegisteredAnewWithThePlayersData()
        {
            using var s = Device.NewPlayer();
            var nick = NewNick();
            s.Run("click Remove auth token(Clone)");
            // These values are saved before the restart, so the new registration has to carry
            // them; earnedMoney 1234 arrives as money_earned.
            SaveGame.SaveString("nick", nick);
            SaveGame.SaveString("countryCode", "PL");
            SaveGame.SaveLong("fans", 7);
            SaveGame.SaveInt("prestige", 2);
            SaveGame.SaveUlong("earnedMoney", 1234);
            s.Restart();
            s.Run("wait 6");
            var player = ServerPlayer();
            Assert.Equal(nick, (string)player["nick"]);
            Assert.Equal("PL", (string)player["country_code"]);
            Assert.Equal(7, (int)player["fans"]);
            Assert.Equal(2, (int)player["prestige"]);
            Assert.Equal(1234, (int)player["money_earned"]);
        }

        // Every change of money, crystals and prestige is sent to the server.
        [Fact]
        public void MoneyCrystalsAndPrestigeReachTheServer()
        {
            using var s = Device.NewPlayer();
            Assert.Equal(10000, (int)ServerPlayer()["money"]);
            Assert.Equal(25, (int)ServerPlayer()["crystals"]);
            // From 10000, building stand 1 costs 1000 and AddMoney adds 500, giving 9500; skipping
            // the build costs 3 of 25 crystals, leaving 22; only the 500 counts as money_earned.
            s.Run("click Stand 1/createStandButton", "click Construct button", "click Skip currency button", "call Player.AddMoney 500", "call Testing.AddPrestige", "wait 1");
            var player = ServerPlayer();
            Assert.Equal(9500, (int)player["money"]);
            Assert.Equal(500, (int)player["money_earned"]);
            Assert.Equal(22, (int)player["crystals"]);
            Assert.Equal(1, (int)player["prestige"]);
        }

        // Earnings call the sheikh; his offer sold gives money and crystals, resets the factory, reloads it, and cars sell dearer.
        [Fact]
        public void PrestigeSellsTheFactory()
        {
            using var s = Device.NewPlayer();
            s.Run("click Stand 1/createStandButton", "click Construct button", "wait 6", "call Prestige.ShowStatePanel True");
            // Before large earnings the prestige panel offers no deal and the sheikh is hidden.
            Assert.DoesNotContain("Browse the offer", s.Screen());
            Assert.False(Singleton<Sheikh>.Instance.IsVisible());
            s.Run("call Player.AddMoney 3500000", "wait 1");
            Assert.True(Singleton<Sheikh>.Instance.IsVisible());
            var price = Singleton<Production>.Instance.currentlyManufacturedCar.MinPrice();
            var scene = UnityEngine.Object.FindObjectOfType<Prestige>();
            s.Run("call Prestige.ShowStatePanel True", "click Browse the offer", "click Sell", "wait 8");
            // Right after selling, money is still 10000 - 1000 + 3500000 = 3509000; the reset
            // arrives with the reload two seconds later.
            Assert.Equal(3509000UL, Player.money);
            s.Run("wait 2");
            // Compared with == rather than Assert.Null, so UnityEngine.Object's equality operator
            // decides whether the old scene object counts as gone.
            Assert.True(scene == null);
            Assert.Equal(110000UL, Player.money);
            Assert.Equal(75, Player.crystals);
            Assert.Equal(1, Player.prestige);
            Assert.Equal(StandState.Available, Stand1.state);
            // Prestige 1 raises the minimum car price by half in integer arithmetic, for example
            // 20000 becomes 30000.
            Assert.Equal(price * 3 / 2, Singleton<Production>.Instance.currentlyManufacturedCar.MinPrice());
            Assert.Contains("TopBar/prestige: Prestiż: 1", s.Screen());
        }

        // No money, materials, parts or cars: the bankruptcy panel; New game starts over. With materials left there is no panel.
        [Fact]
        public void BankruptcyStartsANewGame()
        {
            using var s = Device.NewPlayer();
            // buttonLow buys materials for stand 1, so money of 5 alone must not bring up the
            // bankruptcy panel.
            s.Run("click Stand 1/createStandButton", "click Construct button", "wait 6", "click Stand 1/quickButtons/buttonLow", "call Player.SetMoney 5 True", "wait 1");
            Assert.DoesNotContain("New game", s.Screen());
            // All of stand 1's materials are removed and money set to 5 again; with nothing left,
            // the bankruptcy panel must appear.
            s.Run("call Storehouse.SubstractRawMaterialsFromStand 1 " + Singleton<Storehouse>.Instance.GetMaterialsOnStand(1), "call Player.SetMoney 5 True", "wait 1");
            Assert.Contains("BankruptcyPanel/Panel container(Clone)/New game [tap]", s.Screen());
            s.Run("click New game", "wait 2");
            Assert.Equal(10000UL, Player.money);
            Assert.Equal(StandState.Available, Stand1.state);
            Assert.DoesNotContain("New game", s.Screen());
            Assert.Equal(10000, (int)ServerPlayer()["money"]);
        }

        // Sound and music toggle and stay so, a language tap sets the current language, the links open, Exit quits.
        [Fact]
        public void SettingsToggleSoundMusicLanguageAndExit()
        {
            using var s = Device.NewPlayer();
            // The child with index 5 under the languages container is the one expected to select
            // German.
            s.Run("call SettingsPanel.ShowPanel", "click Sound", "click Music", "click Languages container/5");
            Assert.Equal("German", I2.Loc.LocalizationManager.CurrentLanguage);
            Assert.Equal(SystemLanguage.German, Singleton<Settings>.Instance.selectedLanguage);
            s.Run("click Privacy Policy", "click Terms and Conditions");
            Assert.Contains(OpenHyperlinks.privacyPolicyUrl, Application.OpenedURLs);
            Assert.Contains(OpenHyperlinks.termsAndConditionsUrl, Application.OpenedURLs);
            s.Run("click Exit");
            Assert.True(s.Host.Quitted);
            // Exit has quit the host, so the restart must read the sound, music and language
            // choices back from the saved settings.
            s.Restart();
            s.Run("wait 5");
            Assert.False(Singleton<Settings>.Instance.data.isSoundOn);
            Assert.False(Singleton<Settings>.Instance.data.isMusicOn);
            Assert.Equal(SystemLanguage.German, Singleton<Settings>.Instance.selectedLanguage);
        }

        // The factory saved to the cloud is loaded back from the settings, and on a new device at registration; local settings stay.
        [Fact]
        public void CloudSaveAndLoadBothWays()
        {
            using var s = Device.NewPlayer();
            var nick = Player.nick;
            s.Run("click Stand 1/createStandButton", "click Construct button", "wait 6", "call SettingsPanel.ShowPanel", "click Save", "click Yes", "wait 1");
            Assert.Contains("Information: Stan gry został nadpisany poprawnie", s.Screen());
            // After the cloud save, money, prestige and sound change, then the save is loaded:
            // money returns to 9000, the prestige key is gone and the stand is back in
            // NoMaterials, but sound stays off because loading leaves local settings alone.
            s.Run("call Player.AddMoney 5000", "call Testing.AddPrestige", "call SettingsPanel.ShowPanel", "click Sound", "click Load", "click Yes", "wait 3");
            Assert.Equal(9000UL, Player.money);
            Assert.False(PlayerPrefs.HasKey("savegame prestige"));
            Assert.Equal(StandState.NoMaterials, Stand1.state);
            Assert.False(Singleton<Settings>.Instance.data.isSoundOn);

            // A second device with its own data folder but the same cloud folder and server offers
            // the cloud save at registration; loading it adopts the first player's nick, money and
            // stand.
            using var device = new Device();
            Assert.Contains("LoginManager/Loading from cloud/Load [tap]", device.Run("wait 4", "screen"));
            device.Run("click Load", "wait 3");
            Assert.Equal(nick, Player.nick);
            Assert.Equal(9000UL, Player.money);
            Assert.Equal(StandState.NoMaterials, Stand1.state);
            Assert.Equal(nick, (string)ServerPlayer()["nick"]);
        }

        // An admin override waiting on the server is applied when the factory opens; an empty one changes nothing.
        [Fact]
        public void AdminOverrideIsAppliedOnStart()
        {
            using var s = Device.NewPlayer();
            s.Restart();
            s.Run("wait 6");
            // A restart with no override waiting keeps the starting 10000.
            Assert.Equal(10000UL, Player.money);
            Override(Player.nick, "{\"money\":5000,\"crystals\":10,\"prestige_level\":2,\"highest_car_researched\":0,\"highest_building_lvl\":1,\"company_name\":\"Acme\"}");
            s.Restart();
            s.Run("wait 6");
            // The override's money and crystals are added (10000 + 5000, 25 + 10), while prestige
            // level and company name are set and every stand takes building level 1.
            Assert.Equal(15000UL, Player.money);
            Assert.Equal(35, Player.crystals);
            Assert.Equal(2, Player.prestige);
            Assert.Equal("Acme", Player.company);
            Assert.All(Singleton<ProductionController>.Instance.stands, st => Assert.Equal(1, st.level));
        }

        // An exception is reported to the server with the save, at most once an hour; the settings' report button stays hidden.
        [Fact]
        public void ExceptionIsReportedToTheServerOnceAnHour()
        {
            using var s = Device.NewPlayer();
            Assert.DoesNotContain("Report problem", s.Run("call SettingsPanel.ShowPanel", "screen"));
            // This button makes the game throw a DivideByZeroException, whose report must carry a
            // non-empty data dump.
            s.Run("click Error(Clone)", "wait 2");
            var reports = Reports(Player.nick);
            Assert.Single(reports);
            Assert.StartsWith("DivideByZeroException", (string)reports[0]["description"]);
            Assert.False(string.IsNullOrEmpty((string)reports[0]["data_dump"]));
            // A second exception within the hour must not add a report.
            s.Run("click Error(Clone)", "wait 2");
            Assert.Single(Reports(Player.nick));
        }
    }
}
