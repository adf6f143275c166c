/*
 * Drives the colour window through its named controls and checks that changing any one form of the
 * colour updates the others: decimal spin boxes, an eight-digit hex text, float text boxes and a
 * preview panel. Helpers find controls by name and join each group into one string that can be
 * compared. The copy buttons are checked against the system clipboard.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace ColorCalc.Tests
{
	/// <summary>
	/// The window as the program starts it: shown, so that its Load runs, then driven through
	/// its controls.
	/// </summary>
	public class MainTests
	{
		static Main Open()
		{
			Main form = new Main();
			// Showing the form raises its Load event, which the starting-state checks rely on.
			form.Show();
			return form;
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			// The search also looks inside nested containers, and an unknown name fails the test
			// with an index error on the empty result.
			return (T)form.Controls.Find(name, true)[0];
		}

		static string Decimals(Form form)
		{
			// The values are joined in alpha, red, green, blue order, matching the hex text.
			return string.Join(" ", Find<NumericUpDown>(form, "edtARGB10A").Value, Find<NumericUpDown>(form, "edtARGB10R").Value,
				Find<NumericUpDown>(form, "edtARGB10G").Value, Find<NumericUpDown>(form, "edtARGB10B").Value);
		}

		static string Floats(Form form)
		{
			return string.Join(" ", Find<TextBox>(form, "edtARGBFA").Text, Find<TextBox>(form, "edtARGBFR").Text,
				Find<TextBox>(form, "edtARGBFG").Text, Find<TextBox>(form, "edtARGBFB").Text);
		}

		static int Preview(Form form)
		{
			return Find<Panel>(form, "pnlColor").BackColor.ToArgb();
		}

		[Fact]
		public void StartShowsOpaqueBlack()
		{
			using (Main form = Open())
			{
				Assert.Equal("ColorCalc", form.Text);
				Assert.Equal("255 0 0 0", Decimals(form));
				Assert.Equal("FF000000", Find<TextBox>(form, "edtARGB16").Text);
				// Floats are shown with three decimal places.
				Assert.Equal("1.000 0.000 0.000 0.000", Floats(form));
				Assert.Equal(Color.Black.ToArgb(), Preview(form));
			}
		}

		[Fact]
		public void DecimalsSetHexFloatsAndPreview()
		{
			using (Main form = Open())
			{
				Find<NumericUpDown>(form, "edtARGB10R").Value = 128;
				Find<NumericUpDown>(form, "edtARGB10B").Value = 10;
				Assert.Equal("FF80000A", Find<TextBox>(form, "edtARGB16").Text);
				// 128/255 is shown as 0.502 and 10/255 as 0.039.
				Assert.Equal("1.000 0.502 0.000 0.039", Floats(form));
				Assert.Equal(Color.FromArgb(255, 128, 0, 10).ToArgb(), Preview(form));
			}
		}

		[Fact]
		public void HexSetsDecimalsFloatsAndPreview()
		{
			using (Main form = Open())
			{
				// A leading # and lower-case digits are accepted: 0x80 gives alpha 128, 0x10 red
				// 16, 0xa0 green 160 and 0xff blue 255.
				Find<TextBox>(form, "edtARGB16").Text = "#8010a0ff";
				Assert.Equal("128 16 160 255", Decimals(form));
				// 128/255 is shown as 0.502, 16/255 as 0.063 and 160/255 as 0.627.
				Assert.Equal("0.502 0.063 0.627 1.000", Floats(form));
				Assert.Equal(Color.FromArgb(128, 16, 160, 255).ToArgb(), Preview(form));
			}
		}

		[Fact]
		public void ShortOrNonHexTextLeavesTheColour()
		{
			using (Main form = Open())
			{
				// A six-digit text and a text with the non-hex letter G both leave the previous
				// colour in place.
				Find<TextBox>(form, "edtARGB16").Text = "#FF1020";
				Find<TextBox>(form, "edtARGB16").Text = "FF10GG30";
				Assert.Equal("255 0 0 0", Decimals(form));
				Assert.Equal("1.000 0.000 0.000 0.000", Floats(form));
				Assert.Equal(Color.Black.ToArgb(), Preview(form));
			}
		}

		[Fact]
		public void FloatsSetDecimalsHexAndPreview()
		{
			using (Main form = Open())
			{
				Find<TextBox>(form, "edtARGBFG").Text = "0.5";
				// 0.5 × 255 = 127.5, which becomes 128, so green reads 128 and hex 80.
				Assert.Equal("255 0 128 0", Decimals(form));
				Assert.Equal("FF008000", Find<TextBox>(form, "edtARGB16").Text);
				Assert.Equal(Color.FromArgb(255, 0, 128, 0).ToArgb(), Preview(form));

				// Float text that cannot be parsed changes nothing.
				Find<TextBox>(form, "edtARGBFR").Text = "x";
				Assert.Equal("255 0 128 0", Decimals(form));
				Assert.Equal(Color.FromArgb(255, 0, 128, 0).ToArgb(), Preview(form));
			}
		}

		[Fact]
		public void ArgbButtonCopiesHashAarrggbb()
		{
			using (Main form = Open())
			{
				Find<TextBox>(form, "edtARGB16").Text = "80102030";
				Find<Button>(form, "btnARGB16").PerformClick();
				// The ARGB button copies all eight digits with a leading #.
				Assert.Equal("#80102030", Clipboard.GetText());
			}
		}

		[Fact]
		public void RgbButtonCopiesHashRrggbbAndNothingWhenIncomplete()
		{
			using (Main form = Open())
			{
				Find<TextBox>(form, "edtARGB16").Text = "#80102030";
				Find<Button>(form, "btnRGB16").PerformClick();
				// The RGB button drops the alpha pair 80 and keeps 102030.
				Assert.Equal("#102030", Clipboard.GetText());

				// Putting a known text on the clipboard first shows that the incomplete hex text
				// below makes the RGB button copy nothing.
				Clipboard.SetText("unchanged");
				Find<TextBox>(form, "edtARGB16").Text = "FF1020";
				Find<Button>(form, "btnRGB16").PerformClick();
				Assert.Equal("unchanged", Clipboard.GetText());
			}
		}
	}
}
