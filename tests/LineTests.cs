/*
 * Builds lines through the Add Line and Edit Line dialogs by clicking their chooser table, then
 * reads the values the grid binds to through its CurrencyManager. Further tests spin the window to
 * turn a line on and light its numbers on the main table, toggle it off the table with a grid
 * click, remove the current row, and paint a grid column into a bitmap. Every dialog is answered
 * inside Ui.Modal, so each test runs without a user.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Roulette.Tests
{
	public class LineTests
	{
		/// <summary>
		/// Column 1's twelve numbers plus 5 and 17, in ascending order and comma-separated as the
		/// Numbers cell shows them.
		/// </summary>
		const string Column1With5And17 = "1, 4, 5, 7, 10, 13, 16, 17, 19, 22, 25, 28, 31, 34";

		[Fact]
		public void AddLineAndEditLineKeepTheNumbersClickedOnTheTable()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				// N5, N17 and Column1 all add to one selection; the dialog's title, Line, is the
				// only dialog seen.
				Assert.Equal(new[] { "Line" }, Ui.AddLine(rw, 3, Ui.N5, Ui.N17, Ui.Column1));
				Assert.Equal(1, Ui.Lines(rw).Count);
				Assert.Equal(Column1With5And17, Ui.Cell(rw, 0, "Numbers"));
				Assert.Equal(3, Ui.Cell(rw, 0, "GreenOn"));

				ArrayList opened = null;
				decimal openedGreenOn = 0;
				// The answer records what the edit dialog opened with, then clicks N5 again, which
				// toggles 5 off, and sets Green On to 4.
				Ui.Modal(() => Ui.Click(rw, "mEditLineButton_Click"), f =>
				{
					opened = f.Controls.OfType<RouletteChooser>().Single().Selections;
					openedGreenOn = f.Controls.OfType<NumericUpDown>().Single().Value;
					Ui.Line(4, Ui.N5)(f);
				});
				Assert.Equal(Column1With5And17, string.Join(", ", opened.Cast<int>()));
				Assert.Equal(3, openedGreenOn);
				// Replacing " 5," turns "4, 5, 7" into "4, 7", the same list without 5.
				Assert.Equal(Column1With5And17.Replace(" 5,", ""), Ui.Cell(rw, 0, "Numbers"));
				Assert.Equal(4, Ui.Cell(rw, 0, "GreenOn"));
			}
		}

		[Fact]
		public void AddLineCancelledOrWithNoNumberAddsNothing()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Ui.Modal(() => Ui.Click(rw, "mAddLineButton_Click"), f => { Ui.MouseDown(f.Controls.OfType<RouletteChooser>().Single(), Ui.N5); ((Button)f.CancelButton).PerformClick(); });
				Ui.AddLine(rw, 3);
				Assert.Equal(0, Ui.Lines(rw).Count);
			}
		}

		[Fact]
		public void LineComesOnAfterGreenOnMissesAndLightsItsNumbers()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Ui.AddLine(rw, 2, Ui.N5, Ui.N17);
				// 5 hits the line and 1, 2, 3 are three misses, past its Green On of 2, so the
				// line is on with SoFar and HighCount at 3.
				foreach (string spin in new[] { "5", "1", "2", "3" }) Ui.Spin(rw, spin);
				RouletteChooser table = Ui.Get<RouletteChooser>(rw, "mRouletteDisplay");
				Assert.Equal(true, Ui.Cell(rw, 0, "LineOn"));
				Assert.Equal(3, Ui.Cell(rw, 0, "SoFar"));
				Assert.Equal(3, Ui.Cell(rw, 0, "HighCount"));
				Assert.Equal("1 : 4.000", Ui.Cell(rw, 0, "Ratio"));
				Assert.Equal(new[] { 5, 17 }, table.Selections.Cast<int>());

				// A hit on 17 turns the line off and clears the main table's selection.
				Ui.Spin(rw, "17");
				Assert.Equal(false, Ui.Cell(rw, 0, "LineOn"));
				Assert.Empty(table.Selections);

				// On again; a click on its Table On/Off cell takes it off the table, a second puts it back
				Ui.Spin(rw, "1");
				// The two misses after the 17 match Green On 2.
				Ui.Spin(rw, "2");
				DataGrid grid = Ui.Get<DataGrid>(rw, "mDataGrid");
				// Row 0, column 1 is the line's Table On/Off cell; the click goes to its centre.
				Rectangle cell = grid.GetCellBounds(0, 1);
				// MouseDown with the cell's centre and then Click are raised in that order, as a
				// real click raises them.
				System.Action click = () =>
				{
					Ui.Call(rw, "mDataGrid_MouseDown", grid, new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0));
					Ui.Call(rw, "mDataGrid_Click", grid, System.EventArgs.Empty);
				};
				click();
				Assert.Equal(false, Ui.Cell(rw, 0, "TableOn"));
				Assert.Empty(table.Selections);
				click();
				Assert.Equal(new[] { 5, 17 }, table.Selections.Cast<int>());
			}
		}

		[Fact]
		public void RemoveLineRemovesTheCurrentLineAndTheButtonsNeedALine()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				// Both buttons start disabled while the grid has no line.
				Button edit = Ui.Get<Button>(rw, "mEditLineButton"), remove = Ui.Get<Button>(rw, "mRemoveLineButton");
				Assert.False(edit.Enabled || remove.Enabled);
				Ui.AddLine(rw, 2, Ui.N5);
				Ui.AddLine(rw, 3, Ui.N17);
				Assert.True(edit.Enabled && remove.Enabled);
				// Making the second row current makes Remove take the 17 line, leaving the 5 line.
				Ui.Get<DataGrid>(rw, "mDataGrid").CurrentRowIndex = 1;
				Ui.Click(rw, "mRemoveLineButton_Click");
				Assert.Equal(1, Ui.Lines(rw).Count);
				Assert.Equal("5", Ui.Cell(rw, 0, "Numbers"));

				// With the only line removed, no line is current
				Ui.Click(rw, "mRemoveLineButton_Click");
				Assert.Equal(0, Ui.Lines(rw).Count);
				Assert.False(edit.Enabled || remove.Enabled);
			}
		}

		[Fact]
		public void TextColumnsPaintTheirValue()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Ui.AddLine(rw, 2, Ui.N5, Ui.N17);
				Ui.Spin(rw, "5");
				DataGrid grid = Ui.Get<DataGrid>(rw, "mDataGrid");
				// Paint is called on the Ratio column style directly, with red brushes, onto a
				// magenta bitmap.
				DataGridTableStyle style = grid.TableStyles[0];
				using (Bitmap bitmap = new Bitmap(75, 20))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.Clear(Color.Magenta);
					Ui.Call(style.GridColumnStyles["Ratio"], "Paint", g, new Rectangle(0, 0, 75, 20), Ui.Lines(rw), 0, Brushes.Red, Brushes.Red, false);
					Color[] pixels = Enumerable.Range(0, 75 * 20).Select(i => bitmap.GetPixel(i % 75, i / 75)).ToArray();
					// Together the asserts require the table style's back colour, some dark text,
					// and neither magenta left nor any red from the brushes passed in.
					Assert.Contains(pixels, c => c.ToArgb() == style.BackColor.ToArgb());
					Assert.Contains(pixels, c => c.GetBrightness() < 0.5f);
					Assert.DoesNotContain(pixels, c => c.ToArgb() == Color.Magenta.ToArgb() || c.ToArgb() == Color.Red.ToArgb());
				}
			}
		}
	}
}
