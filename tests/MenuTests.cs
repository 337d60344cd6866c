/*
 * Checks the Sounds, License and Print Options menu handlers. The sound setting is written to the
 * registry and read back by the next new window; a made-up or empty license key leaves the trial
 * menus with no name or key stored. Cancelling Print Options keeps the history flag, while OK
 * applies the unchecked box.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Roulette.Tests
{
	public class MenuTests
	{
		/// <summary>
		/// Read under LocalMachine; Ui's static constructor sets MONO_REGISTRY_PATH to a fresh temp
		/// folder for the test run.
		/// </summary>
		const string Settings = @"SOFTWARE\ValneRel.com\Valnerel 2.0";

		[Fact]
		public void PlaySoundsIsStoredAndKeptForTheNextStart()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Assert.True(Ui.Get<MenuItem>(rw, "mSoundsPlay").Checked);
				Ui.Click(rw, "mSoundsPlay_Click");
				Assert.False(Ui.Get<MenuItem>(rw, "mSoundsPlay").Checked);
				Assert.False(System.Convert.ToBoolean(Registry.LocalMachine.OpenSubKey(Settings).GetValue("sounds")));
			}
			// The second window starts from the stored false, and a click stores true again.
			using (RouletteWindow rw = Ui.NewWindow())
			{
				Assert.False(Ui.Get<MenuItem>(rw, "mSoundsPlay").Checked);
				Ui.Click(rw, "mSoundsPlay_Click");
				Assert.True(System.Convert.ToBoolean(Registry.LocalMachine.OpenSubKey(Settings).GetValue("sounds")));
			}
		}

		[Theory]
		[InlineData("ABCDE-FGHIJ-KLMNO-PQRST")]
		[InlineData("")]
		public void AMadeUpKeyLeavesTheTrial(string key)
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				// The dialog title is the only thing said, so no other modal box follows the key.
				Assert.Equal(new[] { "Enable License" }, Ui.Modal(() => Ui.Click(rw, "mLicenseEnable_Click"), f =>
				{
					f.Controls["mNameText"].Text = "Jo Tester";
					f.Controls["mKeyText"].Text = key;
					((Button)f.AcceptButton).PerformClick();
				}));
				Ui.AssertTrial(rw);
				RegistryKey settings = Registry.LocalMachine.OpenSubKey(Settings);
				// The settings key may not exist at all, and then nothing counts as stored.
				Assert.True(settings == null || (settings.GetValue("name") == null && settings.GetValue("key") == null));
			}
		}

		[Fact]
		public void PrintOptionsSetsWhetherTheSpinHistoryIsPrinted()
		{
			using (RouletteWindow rw = Ui.NewWindow())
			{
				bool opened = false;
				Ui.Modal(() => Ui.Click(rw, "mFilePrintOptions_Click"), f =>
				{
					CheckBox box = f.Controls.OfType<CheckBox>().Single();
					opened = box.Checked;
					box.Checked = false;
					((Button)f.CancelButton).PerformClick();
				});
				// The box opens checked, as mPrintHistory starts true, and Cancel discards the
				// unchecking.
				Assert.True(opened);
				Assert.True(Ui.Get<bool>(rw, "mPrintHistory"));

				Ui.Modal(() => Ui.Click(rw, "mFilePrintOptions_Click"), f =>
				{
					f.Controls.OfType<CheckBox>().Single().Checked = false;
					((Button)f.AcceptButton).PerformClick();
				});
				Assert.False(Ui.Get<bool>(rw, "mPrintHistory"));
			}
		}
	}
}
