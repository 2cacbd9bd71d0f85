using System.Net.Http;
using System.Text.Json.Nodes;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class MetaTests
    {
        static string Token => XORCipher.Decrypt(SaveGame.GetString("authToken"));

        static JsonNode Server(string path, string token = null)
        {
            using var client = new HttpClient();
            if (token != null) client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
            return JsonNode.Parse(client.GetStringAsync(Session.ServerUrl + path).Result);
        }

        [Fact]
        public void SavedNickWithoutTokenRegistersAgain()
        {
            using var s = Session.NewPlayer("Meta" + System.Guid.NewGuid().ToString("N").Substring(0, 8));
            var nick = Singleton<Player>.Instance.nick;
            var old = Token;
            s.Run("click Remove auth token(Clone)");
            s.Restart();
            s.Run("wait 6");
            Assert.NotEqual(old, Token);
            Assert.Equal(nick, (string)Server("/v1/players/" + nick, Token)["nick"]);
        }

        [Fact]
        public void NickTheServerRefusesOpensTheChangeNickPanel()
        {
            using var s = Session.NewPlayer();
            s.Run("click Remove auth token(Clone)");
            SaveGame.SaveString("nick", "   ");
            s.Restart();
            var screen = s.Run("wait 6", "screen");
            Assert.Contains("Problem with account(Clone)/submitButton [tap]", screen);
            var nick = "Meta" + System.Guid.NewGuid().ToString("N").Substring(0, 8);
            s.Run("type nickInputField " + nick, "click submitButton", "wait 2");
            Assert.DoesNotContain("Problem with account", s.Screen());
            Assert.Equal(nick, SaveGame.GetString("nick"));
            Assert.Equal(nick, (string)Server("/v1/players/" + nick, Token)["nick"]);
        }
    }
}
