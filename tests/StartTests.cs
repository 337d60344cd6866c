/*
 * Checks a new window's title, its zero spin total and its trial menus.
 */
using Xunit;

namespace Roulette.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartsInTheTrialWithNoSpins()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Assert.Equal("Valnerel 2.0", rw.Text);
				Assert.Equal("Total Spins: 0", Ui.Text(rw, "mTotalText"));
				Ui.AssertTrial(rw);
			}
		}
	}
}
