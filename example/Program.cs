/*
 * Builds one instance of each of the six filters through the factory, links them in array order
 * with SetSuccessor, runs the frame through the first one and saves whatever comes out as a PNG.
 * The frame travels by ref, so a filter can replace the image and later filters and the save see
 * the replacement. The overlay argument feeds both image overlays, once as a file name and once as
 * a loaded bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using FrameProcessor;

namespace Example
{
	/// <summary>
	/// Runs one frame through all six filters: Example.exe FRAME OVERLAY OUTPUT.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.Error.WriteLine("usage: Example.exe FRAME OVERLAY OUTPUT");
				// Exit code 2 marks a wrong argument count; a completed run returns 0.
				return 2;
			}

			IFrameFilterFactory factory = new FrameFilterFactory();
			var filters = new[]
			{
				factory.CreateRotationFilter(new RotationSettings { RotationAngle = 180 }),
				factory.CreateMaskAreaFilter(new MotionDetectionSettings
				{
					MaskAreaList = { new[] { new PointF(60, 10), new PointF(95, 10), new PointF(95, 45) } },
				}, 1f, 1f),
				factory.CreateTextOverlayFilter(new TextLabelSettings
				{
					RtfString = @"{\rtf1\ansi{\fonttbl{\f0 DejaVu Serif;}}{\colortbl;\red255\green0\blue0;}\qc\cf1\f0\fs40 Front door\par}",
					AlphaValue = 160,
					BackColor = Color.White,
					FontSizeScalingFactor = 0.05,
					IsTrialMessage = true,
					Y = 50,
				}),
				factory.CreateDateTimeOverlayFilter(new DateTimeLabelSettings
				{
					Format = "yyyy-MM-dd HH:mm:ss",
					ForeColor = Color.Yellow,
					BackColor = Color.Black,
					AlphaValue = 160,
					FontSizeScalingFactor = 0.04,
					Y = 88,
				}),
				factory.CreateImageOverlayFilterUsingImageMagick(new ImageLabelSettings
				{
					FileName = args[1],
					TransparentColors = { new TransparentColor { Color = Color.Magenta, Intensity = 10 } },
				}),
				factory.CreateImageOverlayFilterUsingDrawImage(new ImageLabelSettings
				{
					Image = new Bitmap(args[1]),
					EnableRotation = true,
					RotationAngle = 90,
					EnableTransparency = true,
					AlfaValue = 128,
				}),
			};
			// Starting at 1 links each filter to the next one; the last filter is given no
			// successor, so the chain ends there.
			for (var i = 1; i < filters.Length; i++)
				filters[i - 1].SetSuccessor(filters[i]);

			Image frame = new Bitmap(args[0]);
			// Only the first filter is called: each filter forwards the frame to its successor, so
			// all six run in array order.
			filters[0].ProcessFrame(ref frame, DateTime.Now);
			frame.Save(args[2], ImageFormat.Png);
			frame.Dispose();

			// The frame is disposed separately above; this releases each filter's own resources.
			foreach (var filter in filters)
				filter.Dispose();
			return 0;
		}
	}
}
