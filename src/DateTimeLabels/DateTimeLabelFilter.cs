using System;
using System.Drawing;
using Camera.Settings2;
using T96Everirh7pDbqtSg;

namespace DateTimeLabels
{
	/// <summary>
	/// Draws each frame's arrival time in a caption box onto the frame.
	/// </summary>
	internal sealed class DateTimeLabelFilter : FrameFilter
	{
		public void UpdateSettings(IDateTimeLabelSettings settings)
		{
			m_Settings = settings;
		}

		private IDateTimeLabelSettings Settings
		{
			get { return m_Settings; }
		}

		protected override void ProcessFrame(ref Image original, DateTime captured)
		{
			if (!Settings.Enabled)
				return;

			// The text changes every frame, so font and brushes are made per frame and none is held
			// between frames.
			var message = captured.ToString(Settings.Format);
			using (var graphics = Graphics.FromImage(original))
			using (var fontFamily = FontFamily.GenericSansSerif)
			using (var font = new Font(fontFamily, (float)(Settings.FontSizeScalingFactor * original.Width)))
			using (var backgroundBrush = new SolidBrush(Color.FromArgb(Settings.AlphaValue, Settings.BackColor)))
			using (var foregroundBrush = new SolidBrush(Settings.ForeColor))
			{
				graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
				// Text wraps at the frame width, and the box is clamped to it; X and Y are
				// percentages of the frame.
				var size = graphics.MeasureString(message, font, original.Width);
				size.Width = Math.Min(size.Width, original.Width);
				var location = new PointF((float)(Settings.X * original.Width / 100.0), (float)(Settings.Y * original.Height / 100.0));
				var rectangle = new RectangleF(location, size);
				graphics.FillRectangle(backgroundBrush, rectangle);
				graphics.DrawString(message, font, foregroundBrush, rectangle);
			}
		}

		protected override void ReleaseResources()
		{
		}

		#region Private Fields

		private IDateTimeLabelSettings m_Settings;

		#endregion
	}
}
