/*
 * Registers a new player on a fresh Device in the invariant and Polish cultures, checks the
 * starting 10K money and 25 crystals, builds stand 1 and restarts; the login screen must stay away
 * and the money must read 9K.
 */
using System.Globalization;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class StartTests
    {
        // Also on a device whose language writes numbers and dates in its own way: the save is read back after the restart.
        [Theory]
        [InlineData("", "Starter1")]
        [InlineData("pl-PL", "Starter2")]
        public void NewPlayerRegistersAndComesBackStraightToTheFactory(string culture, string nick)
        {
            // Set before the Device exists, so the game both writes and reads its save under this
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            using var device = new Device();
            Assert.Contains("LoginManager/submitButton", device.Run("wait 4", "screen"));
            device.Run("type nickInputField " + nick, "click submitButton", "wait 3");
            var screen = device.Screen();
            Assert.Contains("TopBar/money: <sprite name=\"Money\"> 10K", screen);
            Assert.Contains("TopBar/crystals: <sprite name=\"Currency\"> 25", screen);

            device.Run("click Stand 1/createStandButton", "click Construct button");
            device.Restart();
            screen = device.Run("wait 5", "screen");
            Assert.DoesNotContain("LoginManager", screen);
            Assert.Contains("TopBar/money: <sprite name=\"Money\"> 9K", screen);
        }
    }
}
