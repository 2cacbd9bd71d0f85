using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class StartTests
    {
        [Fact]
        public void NewPlayerRegistersAndComesBackStraightToTheFactory()
        {
            using var session = new Session();
            Assert.Contains("LoginManager/submitButton", session.Run("wait 4", "screen"));
            session.Run("type nickInputField Starter1", "click submitButton", "wait 3");
            var screen = session.Screen();
            Assert.Contains("TopBar/money: <sprite name=\"Money\"> 10K", screen);
            Assert.Contains("TopBar/crystals: <sprite name=\"Currency\"> 25", screen);

            session.Run("click Stand 1/createStandButton", "click Construct button");
            session.Restart();
            screen = session.Run("wait 5", "screen");
            Assert.DoesNotContain("LoginManager", screen);
            Assert.Contains("TopBar/money: <sprite name=\"Money\"> 9K", screen);
        }
    }
}
