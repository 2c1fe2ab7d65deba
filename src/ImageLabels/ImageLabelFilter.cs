/*
 * Overlays one stored picture on every frame, using settings that ApplySettings must deliver
 * before the first frame arrives. ApplySettings builds an alpha matrix and loads the picture once,
 * either taken from the settings or read from a file with chosen colour ranges keyed out. It then
 * turns the picture by the rotation still missing and drops any cached ImageMagick copy.
 * ProcessFrame either paints the picture with GDI+ or builds the ImageMagick copy lazily from
 * encoded bytes and composites it. ReleaseResources frees the picture, the attributes and the
 * ImageMagick copy.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Camera.Settings2;
using T96Everirh7pDbqtSg;
using MagickImage = ImageMagickNET.Image;

namespace ImageLabels
{
    /// <summary>
    /// Draws a stored overlay image onto each frame, either through ImageMagick, falling back to
    /// GDI+ with the alpha matrix when ImageMagick throws, or through GDI+ alone.
    /// </summary>
    internal sealed class ImageLabelFilter : FrameFilter
    {
        /// <summary>
        /// The chosen drawing path is fixed for the filter's lifetime; ApplySettings cannot switch
        /// it.
        /// </summary>
        public ImageLabelFilter(bool useImageMagick)
        {
	        m_UseImageMagick = useImageMagick;
        }

	    private IImageLabelSettings Settings
        {
			get { return m_Settings; }
        }

        /// <summary>
        /// A picture is loaded only while none is held, so later calls keep the current picture
        /// even if the file name changes. Alpha, rotation, the cached ImageMagick copy and the
        /// target rectangle are refreshed on every call.
        /// </summary>
        public void ApplySettings(IImageLabelSettings settings)
        {
	        // The previous attributes are disposed before being replaced, so repeated calls do not
	        // pile up GDI+ objects.
	        m_ImageAttributes?.Dispose();
	        m_ImageAttributes = new ImageAttributes();
            m_ImageAttributes.SetColorMatrix(GetColorMatrix(settings), ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			
            m_Settings = settings;
            if (m_Image == null)
            {
	            if (m_Settings.Image != null)
	            {
		            m_Image = Settings.Image;
	            }
	            else
	            {
		            LoadImage(Settings.FileName);
	            }
            }

			// The stored image keeps its rotation, so it is turned only by the angle it still lacks.
			if (Settings.EnableRotation)
			{
				// Example: a picture already stored at 90 with a new setting of 120 is turned by
				// 30 more. While rotation is disabled, the picture keeps whatever turn it already
				// has.
				Rotate(Settings.RotationAngle - m_RotationAngle);
				m_RotationAngle = Settings.RotationAngle;
			}

			// The ImageMagick image is rebuilt from the changed image on the next frame.
			m_MagickImage?.Dispose();
			m_MagickImage = null;

			// The overlay is drawn at the frame's top-left corner, where ImageMagick composites it.
			if (m_Image != null)
				m_Rectangle = new Rectangle(0, 0, m_Image.Width, m_Image.Height);
        }

        /// <summary>
        /// Matrix33 scales the alpha channel of each drawn pixel, and the other entries stay at
        /// identity. An AlfaValue of 128 gives 0.502, about half opacity. With transparency off the
        /// factor is 1, so stored alpha is kept.
        /// </summary>
        private static ColorMatrix GetColorMatrix(IImageLabelSettings settings)
        {
	        return new ColorMatrix
	        {
		        Matrix33 = settings.EnableTransparency ? (settings.AlfaValue / 255f) : 1f,
	        };
        }
 
		private void LoadImage(string filename) //Do not use Image.FromFile() static method - it keeps the file locked
        {
	        try
	        {
		        using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
		        using (var image = Image.FromStream(stream, true, false))
		        {
			        // Copying into a fresh 32-bit ARGB bitmap lets the stream close and gives
			        // every pixel an alpha channel for the colour keys below. Only access-denied
			        // errors are caught here; other open or decode errors reach the caller.
			        m_Image = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
			        using (var graphics = Graphics.FromImage(m_Image))
			        {
				        graphics.DrawImage(image, 0, 0, image.Width, image.Height);
			        }
		        }
	        }
	        catch (UnauthorizedAccessException)
	        {
		        m_Image = null;
		        return;
	        }

			if (Settings.TransparentColors.Count == 0)
				return;

	        // Each colour is keyed against the result of the previous pass, so the transparent
	        // ranges build up.
	        foreach (var transparentColor in Settings.TransparentColors)
                AdjustTransparentColorShades(transparentColor.Color, transparentColor.Intensity);
        }

		/// <summary>
		/// The key range widens each channel by 1.25 times the intensity and clamps it to 0..255.
		/// Example: intensity 20 gives a gap of 25, so colour (100,200,250) keys everything from
		/// (75,175,225) to (125,225,255). Pixels inside that range are not drawn and stay
		/// transparent.
		/// </summary>
		private void AdjustTransparentColorShades(Color color, int intensity)
        {
            using (var bmpImgAttributes = new ImageAttributes())
            {
                int gap = Convert.ToInt32(intensity * 1.25);
                bmpImgAttributes.SetColorKey(
                                            Color.FromArgb(color.A, Math.Max(0, color.R - (gap)),
                                            Math.Max(0, color.G - (gap)),
                                            Math.Max(0, color.B - (gap))),
                                          Color.FromArgb(color.A, Math.Min(255, color.R + (gap)),
                                          Math.Min(255, color.G + (gap)),
                                          Math.Min(255, color.B + (gap)))
                                         );

                using (Bitmap transparentImage = new Bitmap(m_Image.Width, m_Image.Height, m_Image.PixelFormat))
                {
                    transparentImage.MakeTransparent();
                    using (Graphics graph = Graphics.FromImage(transparentImage))
                    {
                        graph.DrawImage(m_Image, new Rectangle(0, 0, m_Image.Width, m_Image.Height), 0, 0, m_Image.Width, m_Image.Height, GraphicsUnit.Pixel, bmpImgAttributes);
                    }

                    m_Image.Dispose();
                    // A clone is kept because transparentImage is disposed when its using block
                    // ends.
                    m_Image = (Bitmap)transparentImage.Clone();
                }
            }
        }

		/// <summary>
		/// Encodes the picture through ImageConverter and builds the ImageMagick copy from those
		/// bytes. It returns false when there is no picture or the encoding is empty, and clears
		/// the temporary buffer after use.
		/// </summary>
		private bool LoadMagickImage(ref Image original)
        {
	        if (m_Image == null)
		        return false;

	        byte[] image = ConvertTo(m_Image);
	        if (image == null || image.Length == 0)
		        return false;

	        m_MagickImage = new MagickImage(image);
	        Array.Clear(image, 0, image.Length);

	        return true;
        }
 
        private static byte[] ConvertTo(Image image)
        {
	        if (image == null)
		        return null;

	        // The converter is static and created lazily, so all instances share one.
	        if (m_Converter == null)
		        m_Converter = new ImageConverter();

	        return (byte[])m_Converter.ConvertTo(image, typeof(byte[]));
        }
 
		/// <summary>
		/// The canvas grows to the rotated bounding box, truncated to whole pixels. Example: 100x50
		/// at 30 degrees gives 100*0.866+50*0.5 = 111 wide and 100*0.5+50*0.866 = 93 high. At 90
		/// degrees it gives 50x100.
		/// </summary>
		private void Rotate(float angle)
		{
			if (m_Image == null)
				return;

            var center = new PointF(m_Image.Width / 2f, m_Image.Height / 2f);
		    var radianAngle = angle * Math.PI / 180.0;
			var cosAx = Math.Abs(Math.Cos(radianAngle));
			var sinAx = Math.Abs(Math.Sin(radianAngle));
			var newWidth = (int)(m_Image.Width * cosAx + m_Image.Height * sinAx);
			var newHeight = (int)(m_Image.Width * sinAx + m_Image.Height * cosAx);
		    using (var bitmap = new Bitmap(newWidth, newHeight))
		    {
			    bitmap.SetResolution(m_Image.HorizontalResolution, m_Image.VerticalResolution);

			    using (var graphics = Graphics.FromImage(bitmap))
			    {
					// The first shift centres the old picture in the larger canvas. The next three
					// turn it about its own centre.
					graphics.TranslateTransform((newWidth - m_Image.Width) / 2f, (newHeight - m_Image.Height) / 2f);
					graphics.TranslateTransform(center.X, center.Y);
					graphics.RotateTransform(angle);
					graphics.TranslateTransform(-center.X, -center.Y);
					graphics.DrawImage(m_Image, new PointF(0, 0));
					m_Image.Dispose();
					// Clone before the using ends, because the canvas bitmap is disposed there.
					m_Image = (Bitmap)bitmap.Clone();
				}
		    }
		}

		protected override void ProcessFrame(ref Image original, DateTime captured)
	    {
		    if (!Settings.Enabled)
			    return;

		    if (!m_UseImageMagick)
		    {
			    DrawImage(original);
			    return;
		    }

		    // Builds the ImageMagick copy on the first frame after ApplySettings. The frame stays
		    // untouched when no copy can be built.
		    if (m_MagickImage == null && LoadMagickImage(ref original) == false)
			    return;

		    if (m_MagickImage == null)
			    return;

		    var originalBytes = ConvertTo(original);
		    if (originalBytes == null || originalBytes.Length == 0)
			    return;

			try
			{
				// The frame is decoded into ImageMagick and the overlay is composited Atop at the
				// top-left, so the result keeps the frame's coverage. The new bitmap replaces the
				// caller's frame, and the old frame is disposed.
				using (var overlay = new MagickImage(originalBytes))
				{
					overlay.Composite(m_MagickImage, 0, 0, ImageMagickNET.CompositeOperator.AtopCompositeOp);
					var composited = overlay.ToBitmap();
					original.Dispose();
					original = composited;
				}
			}
			catch (SEHException) //image magick is not stable around here
			{
				// On a native fault the frame is painted with GDI+ instead, so the label still
				// appears.
				DrawImage(original);
			}

			Array.Clear(originalBytes, 0, originalBytes.Length);
	    }

	    /// <summary>
	    /// Paints in place with the alpha attributes. A missing picture or frame leaves the frame
	    /// unchanged.
	    /// </summary>
	    private void DrawImage(Image original)
	    {
			if (original != null)
			{
				using (var graphics = Graphics.FromImage(original))
				{
					if (m_Image != null)
					{
						graphics.DrawImage(m_Image, m_Rectangle, 0, 0, m_Image.Width, m_Image.Height, GraphicsUnit.Pixel, m_ImageAttributes);
					}
				}
			}
	    }

	    /// <summary>
	    /// Settings, the rectangle, the stored angle and the shared static converter are kept.
	    /// </summary>
	    protected override void ReleaseResources()
        {
            if (m_ImageAttributes != null)
            {
                m_ImageAttributes.Dispose();
                m_ImageAttributes = null;
            }

            if (m_Image != null)
            {
                m_Image.Dispose();
                m_Image = null;
            }

            if (m_MagickImage != null)
            {
                m_MagickImage.Dispose();
                m_MagickImage = null;
            }
        }
     
        #region Private Fields

        private IImageLabelSettings m_Settings;
        private ImageAttributes m_ImageAttributes;
        /// <summary>
        /// Working picture with keying and rotation already applied; m_RotationAngle records the
        /// turn it holds.
        /// </summary>
        private Image m_Image;
        private Rectangle m_Rectangle;
        private MagickImage m_MagickImage;
        private static ImageConverter m_Converter;
        private readonly bool m_UseImageMagick;
        private float m_RotationAngle;

        #endregion
    }
}
