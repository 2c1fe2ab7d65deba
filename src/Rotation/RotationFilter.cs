/*
 * Rotates each frame by the configured angle when rotation is on. A 180-degree setting is done in
 * place with RotateFlip. Other angles use AForge nearest-neighbour rotation, which enlarges the
 * canvas, followed by a resize back to the frame's original size.
 */
using System;
using System.Drawing;
using AForge.Imaging.Filters;
using Camera.Settings2;
using T96Everirh7pDbqtSg;

namespace Rotation
{
    internal sealed class RotationFilter : FrameFilter
    {
	    private IRotationSettings Settings
	    {
		    get { return m_Settings; }
	    }

	    public void UpdateSettings(IRotationSettings settings)
	    {
		    m_Settings = settings;
	    }

	    private IRotationSettings m_Settings;
	    private readonly RotateNearestNeighbor m_Rotate;
		private readonly ResizeNearestNeighbor m_Resize;

		public RotationFilter()
        {
            m_Rotate = new RotateNearestNeighbor(0, false);
            m_Resize = new ResizeNearestNeighbor(0, 0);
		}

        protected override void ProcessFrame(ref Image original, DateTime captured)
		{
		    if (Settings.EnableRotation == false)
			    return;

			if (Settings.RotationAngle == 180)
		    {
				original.RotateFlip(RotateFlipType.Rotate180FlipNone);
			    return;
		    }

			// AForge turns counter-clockwise, so a clockwise setting of 90 becomes 270.
			m_Rotate.Angle = CalculateAngle();
			m_Resize.NewHeight = original.Height;
			m_Resize.NewWidth = original.Width;

			// Each using disposes the incoming bitmap after the new result has been assigned, so
			// the frames in between do not leak.
			using (original)
				original = m_Rotate.Apply((Bitmap)original);

			using (original)
				original = m_Resize.Apply((Bitmap)original);
		}

	    private int CalculateAngle()
	    {
			//Counter clock wise
			return 360 - Settings.RotationAngle;
		}

        protected override void ReleaseResources()
        {

        }
    }
}
