/*
 * Writes a spin file to a temp path and loads it through the window's private LoadFile, then
 * checks the comment, the spin totals and the line grid. The other tests check that New clears
 * spins, lines and comment, and that Exit disposes the window without any dialog.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Roulette.Tests
{
	public class FileTests
	{
		[Fact]
		public void OpenLoadsCommentLinesAndSpins()
		{
			string file = Path.GetTempFileName();
			// The file holds a comment, two lines given as Green On then numbers, and seven spin
			// entries; "xx" is not counted, which leaves six spins.
			File.WriteAllLines(file, new[] { "comment:Table 4", "line:2-17,5,", "line:3-0,00,", "5", "0", "xx", "1", "00", "2", "3" });
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Assert.Empty(Ui.Modal(() => Ui.Call(rw, "LoadFile", file)));
				Assert.Equal("Table 4", Ui.Text(rw, "mCommentText"));
				Assert.Equal("Total Spins: 6", Ui.Text(rw, "mTotalText"));
				// The file's order 5, 0, 1, 00, 2, 3 shows newest first.
				Assert.Equal("Last 10 spins: 3, 2, 00, 1, 0, 5", Ui.Text(rw, "mLastSpinsText"));
				Assert.Equal(2, Ui.Lines(rw).Count);
				Assert.Equal("5, 17", Ui.Cell(rw, 0, "Numbers"));
				Assert.Equal(2, Ui.Cell(rw, 0, "GreenOn"));
				// For 5, 17 the five spins after the hit on 5 all miss, giving 5; for 0, 00 the
				// misses 2, 3 after the 00 give 2.
				Assert.Equal(5, Ui.Cell(rw, 0, "HighCount"));
				Assert.Equal("0, 00", Ui.Cell(rw, 1, "Numbers"));
				Assert.Equal(3, Ui.Cell(rw, 1, "GreenOn"));
				Assert.Equal(2, Ui.Cell(rw, 1, "HighCount"));

				// A missing file raises one error box, answered OK, and leaves no spins and no
				// lines.
				Assert.Equal(new[] { "File load error." }, Ui.Modal(() => Ui.Call(rw, "LoadFile", file + ".missing"), Ui.Ok));
				Assert.Equal("Total Spins: 0", Ui.Text(rw, "mTotalText"));
				Assert.Equal(0, Ui.Lines(rw).Count);
			}
			File.Delete(file);
		}

		[Fact]
		public void NewClearsSpinsLinesAndComment()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Ui.Spin(rw, "5");
				Ui.AddLine(rw, 2, Ui.N5);
				Ui.Get<TextBox>(rw, "mCommentText").Text = "Table 4";
				Assert.Empty(Ui.Modal(() => Ui.Click(rw, "mFileNew_Click")));
				Assert.Equal("Total Spins: 0", Ui.Text(rw, "mTotalText"));
				Assert.Equal(0, Ui.Lines(rw).Count);
				Assert.Equal("", Ui.Text(rw, "mCommentText"));
			}
		}

		[Fact]
		public void ExitClosesWithoutAsking()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Ui.Spin(rw, "5");
				Assert.Empty(Ui.Modal(() => Ui.Click(rw, "mFileExit_Click")));
				// No dialog came up even with a spin recorded and unsaved.
				Assert.True(rw.IsDisposed);
			}
		}
	}
}
