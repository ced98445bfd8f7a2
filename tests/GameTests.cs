using Xunit;

namespace Tests
{
    public class GameTests
    {
        [Fact]
        public void BatakMatchIsPlayedToItsEndPopup()
        {
            using (var s = new Session(seed: 3))
            {
                s.Run("wait 2", "click BtnStartGame", "wait 1");
                string end = s.PlayUntil("Four", "GameWonPopup", "GameLostPopup");
                System.Console.WriteLine(end);
            }
        }
    }
}
