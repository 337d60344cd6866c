/*
 * Enters spins through the window's Enter-key handler and checks the total and last-spins texts.
 * Entries that are no roulette number raise Invalid number and are not counted; Undo Last takes
 * back one spin and lowers the HighCount it raised; the trial stops at 150 spins.
 */
using System.Linq;
using Xunit;

namespace Roulette.Tests
{
	public class SpinTests
	{
		[Fact]
		public void EnterRecordsASpinAndRejectsWhatIsNoNumber()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				foreach (string spin in new[] { "5", "0", "00" }) Assert.Empty(Ui.Spin(rw, spin));
				Assert.Equal("Total Spins: 3", Ui.Text(rw, "mTotalText"));
				Assert.Equal("Last 10 spins: 00, 0, 5", Ui.Text(rw, "mLastSpinsText"));

				foreach (string spin in new[] { "ab", "99" })
				{
					// Each bad entry raises one message box, answered OK, and the spin box is
					// cleared.
					Assert.Equal(new[] { "Invalid number." }, Ui.Spin(rw, spin, Ui.Ok));
					Assert.Equal("", Ui.Text(rw, "mSpinText"));
				}
				Assert.Equal("Total Spins: 3", Ui.Text(rw, "mTotalText"));
				Assert.Equal("Last 10 spins: 00, 0, 5", Ui.Text(rw, "mLastSpinsText"));
			}
		}

		[Fact]
		public void UndoLastTakesBackOneSpinAndTheHighestCountItRaised()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Ui.AddLine(rw, 2, Ui.N5);
				Ui.Spin(rw, "5");
				Ui.Spin(rw, "17");
				// 17 is the one miss after the hit on 5, so HighCount is 1; undoing it brings it
				// back to 0 and disables Undo.
				Assert.Equal(1, Ui.Cell(rw, 0, "HighCount"));
				Ui.Click(rw, "mUndoButton_Click");
				Assert.Equal("Total Spins: 1", Ui.Text(rw, "mTotalText"));
				Assert.Equal("Last 10 spins: 5", Ui.Text(rw, "mLastSpinsText"));
				Assert.Equal(0, Ui.Cell(rw, 0, "HighCount"));
				Assert.False(Ui.Get<System.Windows.Forms.Button>(rw, "mUndoButton").Enabled);
			}
		}

		[Fact]
		public void TrialTakes150Spins()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				for (int i = 0; i < 150; i++) Assert.Empty(Ui.Spin(rw, "7"));
				Assert.Equal("Total Spins: 150", Ui.Text(rw, "mTotalText"));
				// The 151st spin raises the trial-limit box, answered Cancel, and is not recorded.
				string said = Assert.Single(Ui.Spin(rw, "8", Ui.Cancel));
				Assert.StartsWith("Sorry, the trial version is limited to 150 spins.", said);
				Assert.Equal("Total Spins: 150", Ui.Text(rw, "mTotalText"));
				Assert.DoesNotContain("8", Ui.Text(rw, "mLastSpinsText"));
			}
		}
	}
}
