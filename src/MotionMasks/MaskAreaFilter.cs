/*
 * Shades the motion-detection mask polygons on preview frames. Polygon points are kept as
 * percentages of the frame, then scaled by the frame size and by ScaleX and ScaleY. The polygons
 * are merged into one region and, if requested, inverted to everything outside the mask. The
 * region is filled with translucent white and rebuilt on every frame. UpdateSettings must run
 * before frames arrive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Camera.Settings2;
using T96Everirh7pDbqtSg;

namespace MotionMasks
{
    internal class MaskAreaFilter : FrameFilter
    {
		private IMotionDetectionSettings Settings
		{
			get { return m_Settings; }
		}

		internal void UpdateSettings(IMotionDetectionSettings settings)
		{
			m_Settings = settings;
		}

		private float ScaleX
		{
			get { return m_ScaleX; }
		}

		internal void SetScaleX(float value)
		{
			m_ScaleX = value;
		}

		private float ScaleY
		{
			get { return m_ScaleY; }
		}

		internal void SetScaleY(float value)
		{
			m_ScaleY = value;
		}

	    /// <summary>
	    /// Does nothing unless the mask is both enabled and set to show on the preview.
	    /// </summary>
	    protected override void ProcessFrame(ref Image original, DateTime captured)
		{
			if (EnableMaskAreaSelection == false)
				return;

			var region = GenerateRegion(GeneratePoints(original.Size));
            using (var graphics = Graphics.FromImage(original))
            {
				if (Settings.IsToInvertMask)
				{
					var invertedRegion = GenerateInvertedRegion(original.Size, region);
					region.Dispose();
					region = invertedRegion;
				}

				DrawRegion(graphics, region);
			}

			region.Dispose();
		}

	    private bool EnableMaskAreaSelection
	    {
		    get
		    {
			    return Settings.EnableMaskArea && Settings.ShowMaskAreaOnCameraPreview;
		    }
	    }

		/// <summary>
		/// Example: on a 640-wide frame, X = 50 with ScaleX 1 gives 320, and with ScaleX 0.5 gives
		/// 160.
		/// </summary>
		private IEnumerable<PointF[]> GeneratePoints(Size size)
	    {
		    var maskArea = new List<PointF[]>();
			foreach (var points in Settings.MaskAreaList)
			{
				var scaledPoints = new List<PointF>();
				foreach (var point in points)
				{
					var x = size.Width * point.X / 100f * ScaleX;
					var y = size.Height * point.Y / 100f * ScaleY;
					scaledPoints.Add(new PointF(x, y));
				}
				maskArea.Add(scaledPoints.ToArray());
			}
			return maskArea;
		}

		private static Region GenerateRegion(IEnumerable<PointF[]> polygons)
		{
			// Starts empty, so a mask list with no polygons draws nothing. Inverted, it covers the
			// whole frame.
			var region = new Region(new Rectangle(0, 0, 0, 0));
			foreach (var polygon in polygons)
			{
				using (var path = new GraphicsPath())
				{
					path.StartFigure();
					path.AddPolygon(polygon);
					path.CloseFigure();
					region.Union(path);
				}
			}
			return region;
		}

		/// <summary>
		/// Whole frame minus the mask, so shading falls outside the polygons.
		/// </summary>
		private static Region GenerateInvertedRegion(Size size, Region region)
	    {
		    var invertedRegion = new Region(GenerateRect(size));
			invertedRegion.Exclude(region);
			return invertedRegion;
	    }

	    private static Rectangle GenerateRect(Size size)
	    {
		    return new Rectangle(0, 0, size.Width, size.Height);
	    }

	    private static void DrawRegion(Graphics graphics, Region region)
		{
			// Alpha 135 of 255 is about 53% white, so the video stays visible beneath.
			using (var brush = new SolidBrush(Color.FromArgb(135, 255, 255, 255)))
			{
				graphics.FillRegion(brush, region);
			}
		}

	    protected override void ReleaseResources()
	    {
	    }

		#region Private Fields

		private IMotionDetectionSettings m_Settings;
		private float m_ScaleX;
		private float m_ScaleY;

		#endregion
    }
}
