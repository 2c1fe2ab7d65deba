/*
 * Lays small images over a blue 40 by 30 frame through both overlay filters and checks, by the
 * area of changed pixels and sampled colours, where the overlay lands, how it blends and rotates,
 * which colours drop out and when the frame stays untouched.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Example;
using Xunit;

namespace Tests
{
	public class ImageLabelTests
	{
		/// <summary>
		/// Shared by all tests; Process copies it, so each test starts from the unchanged frame.
		/// </summary>
		private static readonly Bitmap Frame = Frames.Create(40, 30, Color.Blue);

		[Fact]
		public void ImageMagickOverlayLandsAtTheTopLeft()
		{
			var settings = new ImageLabelSettings { Image = Frames.Create(10, 8, Color.Red) };
			var result = Frames.Process(Frames.Factory.CreateImageOverlayFilterUsingImageMagick(settings), Frame);
			Assert.Equal(new Rectangle(0, 0, 10, 8), Frames.ChangedArea(Frame, result));
			Frames.AssertColor(Color.Red, result.GetPixel(5, 4), 0);
		}

		[Fact]
		public void DrawImageOverlayBlendsByAlfaValue()
		{
			var settings = new ImageLabelSettings { Image = Frames.Create(10, 8, Color.Red), EnableTransparency = true, AlfaValue = 128 };
			var result = Frames.Process(Frames.Factory.CreateImageOverlayFilterUsingDrawImage(settings), Frame);
			Assert.Equal(new Rectangle(0, 0, 10, 8), Frames.ChangedArea(Frame, result));
			// Red at alpha 128 over blue: red 255 × 128/255 ≈ 128 and blue 255 × 127/255 ≈ 127,
			// giving (128, 0, 127).
			Frames.AssertColor(Color.FromArgb(128, 0, 127), result.GetPixel(5, 4));
		}

		[Fact]
		public void RotatedOverlayCoversTheTurnedSize()
		{
			var settings = new ImageLabelSettings { Image = Frames.Create(20, 10, Color.Red), EnableRotation = true, RotationAngle = 90 };
			var result = Frames.Process(Frames.Factory.CreateImageOverlayFilterUsingDrawImage(settings), Frame);
			// A 20 by 10 overlay turned 90 degrees covers 10 by 20 at the top left.
			Assert.Equal(new Rectangle(0, 0, 10, 20), Frames.ChangedArea(Frame, result));
		}

		[Fact]
		public void TransparentColorsFromTheFileShowTheFrame()
		{
			// Left half red, right half (5, 250, 0), a near lime; with Lime at Intensity 8 only
			// the five red columns may change the frame.
			var overlay = Frames.Create(10, 8, Color.FromArgb(5, 250, 0));
			using (var graphics = Graphics.FromImage(overlay))
				graphics.FillRectangle(Brushes.Red, 0, 0, 5, 8);
			var fileName = Path.GetTempFileName();
			overlay.Save(fileName, ImageFormat.Png);

			var settings = new ImageLabelSettings { FileName = fileName };
			settings.TransparentColors.Add(new TransparentColor { Color = Color.Lime, Intensity = 8 });
			var result = Frames.Process(Frames.Factory.CreateImageOverlayFilterUsingImageMagick(settings), Frame);
			File.Delete(fileName);
			Assert.Equal(new Rectangle(0, 0, 5, 8), Frames.ChangedArea(Frame, result));
		}

		[Fact]
		public void FolderOrDisabledOverlayLeavesTheFrame()
		{
			// A folder cannot be read as an image, yet processing must leave the frame unchanged.
			var folder = new ImageLabelSettings { FileName = Path.GetTempPath() };
			var disabled = new ImageLabelSettings { Enabled = false, Image = Frames.Create(10, 8, Color.Red) };
			Assert.Equal(Rectangle.Empty, Frames.ChangedArea(Frame, Frames.Process(Frames.Factory.CreateImageOverlayFilterUsingImageMagick(folder), Frame)));
			Assert.Equal(Rectangle.Empty, Frames.ChangedArea(Frame, Frames.Process(Frames.Factory.CreateImageOverlayFilterUsingDrawImage(disabled), Frame)));
		}
	}
}
