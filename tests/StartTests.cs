using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class StartTests
    {
        [Fact]
        public void NewPlayerRegistersAndComesBackStraightToTheFactory()
        {
            using var device = new Device();
            Assert.Contains("LoginManager/submitButton", device.Run("wait 4", "screen"));
            device.Run("type nickInputField Starter1", "click submitButton", "wait 3");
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
