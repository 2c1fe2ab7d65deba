// Stand-in for AForge.Imaging's ResizeNearestNeighbor, which no registry here serves: only the
// members that the frame filters call, done with System.Drawing.
using System.Drawing;

namespace AForge.Imaging.Filters
{
	public class ResizeNearestNeighbor
	{
		public ResizeNearestNeighbor(int newWidth, int newHeight)
		{
			NewWidth = newWidth;
			NewHeight = newHeight;
		}

		public int NewWidth { get; set; }

		public int NewHeight { get; set; }

		/// <summary>
		/// Returns a new bitmap of NewWidth by NewHeight, each pixel taken from the nearest source
		/// pixel.
		/// </summary>
		public Bitmap Apply(Bitmap image)
		{
			var result = new Bitmap(NewWidth, NewHeight);
			for (var y = 0; y < NewHeight; y++)
			{
				for (var x = 0; x < NewWidth; x++)
				{
					result.SetPixel(x, y, image.GetPixel(x * image.Width / NewWidth, y * image.Height / NewHeight));
				}
			}
			return result;
		}
	}
}
