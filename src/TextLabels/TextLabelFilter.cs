/*
 * Draws a rich-text label on a filled background box. On the first frame after UpdateSettings, the
 * RTF is parsed through a RichTextBox to get the plain text, the font, the colour and the
 * alignment at the start of the text. The font size follows frame width and the box position
 * follows percentage coordinates. These drawing objects are cached and reused until the next
 * UpdateSettings, even if frame size changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Camera.Settings2;
using T96Everirh7pDbqtSg;

namespace TextLabels
{
    internal sealed class TextLabelFilter : FrameFilter
    {
        public void UpdateSettings(ITextLabelSettings settings)
        {
	        m_Settings = settings;
	        // Clearing the flag makes the next frame rebuild the font, brushes and layout.
	        m_Initialized = false;
        }

		private ITextLabelSettings Settings
        {
            get { return m_Settings; }
        }

		protected override void ProcessFrame(ref Image original, DateTime captured)
		{
			if (!Settings.Enabled)
				return;

			using (var graphics = GetGraphics(original))
			{
				if (m_Initialized == false)
				{
					// Disposes objects from the previous layout before new ones replace them.
					ReleaseResources();
					Initialize(original, graphics);
					m_Initialized = true;
				}

				DrawMessage(graphics);
			}
		}

		private static Graphics GetGraphics(Image original)
		{
			var graphics = Graphics.FromImage(original);
			graphics.TextRenderingHint =
				System.Drawing.Text.TextRenderingHint.AntiAliasGridFit; //For Cool Font Rendering
			return graphics;
		}

		protected override void ReleaseResources()
        {
	        DisposeFormat();
	        DisposeFont();
			DisposeBackgroundBrush();
			DisposeForegroundBrush();
		}

		private void DisposeFormat()
		{
			if (m_Format == null)
				return;

			m_Format.Dispose();
			m_Format = null;
		}

		private void DisposeFont()
		{
			if (m_Font == null)
				return;

			m_Font.Dispose();
			m_Font = null;
		}

		private void DisposeBackgroundBrush()
		{
			if (m_BackgroundBrush == null)
				return;

			m_BackgroundBrush.Dispose();
			m_BackgroundBrush = null;
		}

		private void DisposeForegroundBrush()
		{
			if (m_FontBrush == null)
				return;

			m_FontBrush.Dispose();
			m_FontBrush = null;
		}

		#region Private Methods

        private void Initialize(Image original, Graphics graphics)
        {
			using (var richTextBox = new RichTextBox())
			{
				richTextBox.Rtf = Settings.RtfString;
				// Mono leaves the caret at the end of the text once Rtf is set.
				richTextBox.Select(0, 0);
				m_BackgroundBrush = InitializeBackgroundBrush();
				m_Message = richTextBox.Text;
				m_Font = InitializeMessageFont(original, richTextBox);
                m_FontBrush = InitializeForegroundBrush(richTextBox);
				m_Format = InitializeFormat(richTextBox.SelectionAlignment);
				m_Rectangle = InitializeRectangle(original, graphics);
			}
        }

		private static SolidBrush InitializeForegroundBrush(RichTextBox richTextBox)
		{
			return new SolidBrush(richTextBox.SelectionColor);
		}

        private SolidBrush InitializeBackgroundBrush()
		{
			return new SolidBrush(Color.FromArgb(Settings.AlphaValue, Settings.BackColor));
		}

        /// <summary>
        /// Example: a scaling factor of 0.05 on a 640-wide frame gives a size of 32. The style
        /// comes from the text's start.
        /// </summary>
        private Font InitializeMessageFont(Image original, RichTextBox richTextBox)
		{
			using (var fontFamily = richTextBox.SelectionFont.FontFamily)
			{
				return new Font(fontFamily, (float)(Settings.FontSizeScalingFactor * original.Width), richTextBox.SelectionFont.Style);
			}
		}

		/// <summary>
		/// Left and any other alignment map to Near. A clone is returned because the using disposes
		/// the original.
		/// </summary>
		private static StringFormat InitializeFormat(HorizontalAlignment alignment)
		{
			using (var stringFormat = new StringFormat())
			{
				switch (alignment)
				{
					case HorizontalAlignment.Center:
						stringFormat.Alignment = StringAlignment.Center;
						break;
					case HorizontalAlignment.Right:
						stringFormat.Alignment = StringAlignment.Far;
						break;
					default:
						stringFormat.Alignment = StringAlignment.Near;
						break;
				}
				return (StringFormat)stringFormat.Clone();
			}
        }

		/// <summary>
		/// Measuring with the frame width as limit wraps long text. The box width is then capped to
		/// that width.
		/// </summary>
		private RectangleF InitializeRectangle(Image original, Graphics graphics)
		{
			var imageWidth = original.Width;
			var size = graphics.MeasureString(m_Message, m_Font, imageWidth);
			size.Width = Math.Min(size.Width, imageWidth);
			return new RectangleF(CalculateMessageBoxCoordinates(original, size), size);
		}

		private PointF CalculateMessageBoxCoordinates(Image original, SizeF size)
		{
			var x = CalculateX(original.Width, size);
			var y = CalculateY(original.Height);
			return new PointF(x, y);
		}

		/// <summary>
		/// Trial messages are centred: 640 wide with 200 of text gives 220. Otherwise X is a
		/// percentage, so 25 gives 160 on 640.
		/// </summary>
		private float CalculateX(int originalWidth, SizeF size)
		{
			return Settings.IsTrialMessage 
				? (originalWidth - size.Width) / 2f 
				: (float)(Settings.X * originalWidth / 100.0);
		}

		/// <summary>
		/// Y is a percentage of height, so 10 on a 480-high frame gives 48.
		/// </summary>
		private float CalculateY(int originalHeight)
		{
			return (float)(Settings.Y * originalHeight / 100.0);
		}

		/// <summary>
		/// Background first, so the text lands on top of the box.
		/// </summary>
		private void DrawMessage(Graphics graphics)
		{
			graphics.FillRectangle(m_BackgroundBrush, m_Rectangle);
			graphics.DrawString(m_Message, m_Font, m_FontBrush, m_Rectangle, m_Format);
		}

        #endregion

        #region Private Fields

		private ITextLabelSettings m_Settings;

		private SolidBrush m_BackgroundBrush;
		private SolidBrush m_FontBrush;
		private RectangleF m_Rectangle;
		private StringFormat m_Format;
		private string m_Message;
		private Font m_Font;

		private bool m_Initialized;

	    #endregion
	}
}
