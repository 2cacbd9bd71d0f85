/*
 * Checks that buttons and toggles wired up in the scenes reach the game's handlers, finding each
 * target by its name in the screen dump. Each test starts a fresh player on the shared Engine host
 * and reads the result from singletons.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    // Taps on the buttons and toggles that the scenes wire to the game's handlers, found as a player finds them, with screen.
    [Collection("Engine")]
    public class SceneTests
    {
        static Player Player => Singleton<Player>.Instance;

        [Fact]
        public void AMenuButtonOpensItsPanel()
        {
            using var s = Device.NewPlayer();
            Assert.Contains("AllWorkersPanel/PanelBackgroundLarge(Clone)/Text: Pracownicy", s.Run("click Human resources button", "wait 1", "screen"));
        }

        [Fact]
        public void AFlyingGnomeGivesCrystalsWhenTapped()
        {
            using var s = Device.NewPlayer();
            // Polls for up to 600 one-second waits until a tappable gnome is on the screen.
            for (int t = 0; t < 600 && !s.Run("wait 1", "screen").Contains("Gnome(Clone) [tap]"); t++) { }
            var crystals = Player.crystals;
            s.Run("click Gnome(Clone)", "wait 2");
            // A tapped gnome gives exactly 5 crystals.
            Assert.Equal(crystals + 5, Player.crystals);
        }

        [Fact]
        public void TheShorterTimeToggleFlipsAndTheDebugSettingFollows()
        {
            using var s = Device.NewPlayer();
            // The first tap shows the toggle as on and sets the flag; the second tap clears it.
            Assert.Contains("Testing/Container/Shorter time [tap] on", s.Run("click Shorter time", "screen"));
            Assert.True(Singleton<Testing>.Instance.shorterTime);
            s.Run("click Shorter time");
            Assert.False(Singleton<Testing>.Instance.shorterTime);
        }
    }
}
