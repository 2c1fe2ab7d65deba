// Stand-in for ImageMagickNET's Image, which no registry here serves: only the members that the
// frame filters call, compositing with System.Drawing. Magick.NET is not used: under Mono its
// native library and libgdiplus bring two GLibs into one process, which aborts it.
using System;
using System.Drawing;
using System.IO;

namespace ImageMagickNET
{
	public class Image : IDisposable
	{
		/// <summary>
		/// Decodes an encoded image, such as a PNG, into a 32bpp ARGB bitmap of its own.
		/// </summary>
		public Image(byte[] blob)
		{
			using (var stream = new MemoryStream(blob))
			using (var decoded = System.Drawing.Image.FromStream(stream))
			{
				m_Bitmap = new Bitmap(decoded);
			}
		}

		/// <summary>
		/// Atop: the image is laid over this one at (x, y) and blended by its own alpha, while this
		/// image keeps its alpha, so the image shows only where this one has pixels.
		/// </summary>
		public void Composite(Image image, int x, int y, CompositeOperator compose)
		{
			var source = image.m_Bitmap;
			var right = Math.Min(m_Bitmap.Width, x + source.Width);
			var bottom = Math.Min(m_Bitmap.Height, y + source.Height);
			for (var row = Math.Max(0, y); row < bottom; row++)
			{
				for (var column = Math.Max(0, x); column < right; column++)
				{
					var over = source.GetPixel(column - x, row - y);
					var under = m_Bitmap.GetPixel(column, row);
					var alpha = over.A / 255.0;
					m_Bitmap.SetPixel(column, row, Color.FromArgb(under.A,
						Blend(over.R, under.R, alpha), Blend(over.G, under.G, alpha), Blend(over.B, under.B, alpha)));
				}
			}
		}

		public Bitmap ToBitmap()
		{
			return new Bitmap(m_Bitmap);
		}

		public void Dispose()
		{
			m_Bitmap.Dispose();
		}

		private static int Blend(int over, int under, double alpha)
		{
			return (int)Math.Round(over * alpha + under * (1 - alpha));
		}

		#region Private Fields

		private readonly Bitmap m_Bitmap;

		#endregion
	}
}
