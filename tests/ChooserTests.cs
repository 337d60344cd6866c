/*
 * Drives a RouletteChooser with left mouse-downs at fixed table points and checks that Selections
 * toggles one number or the whole red group, and stays empty once AllowMouse is false.
 */
using System.Linq;
using Xunit;

namespace Roulette.Tests
{
	public class ChooserTests
	{
		[Fact]
		public void ClicksToggleANumberOrAWholeGroupOnlyWithAllowMouse()
		{
			using (RouletteChooser chooser = new RouletteChooser())
			{
				chooser.AllowMouse = true;
				Ui.MouseDown(chooser, Ui.N5);
				Assert.Equal(new[] { 5 }, chooser.Selections.Cast<int>());
				Ui.MouseDown(chooser, Ui.N5);
				Assert.Empty(chooser.Selections);

				Ui.MouseDown(chooser, Ui.Red);
				// Equal compares order too, so Selections must hold the eighteen red numbers in
				// ascending order.
				Assert.Equal(new[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 }, chooser.Selections.Cast<int>());
				Ui.MouseDown(chooser, Ui.Red);
				Assert.Empty(chooser.Selections);

				chooser.AllowMouse = false;
				Ui.MouseDown(chooser, Ui.N5);
				Assert.Empty(chooser.Selections);
			}
		}
	}
}
