using System;
using System.Drawing;
using FrameProcessor;

namespace T96Everirh7pDbqtSg
{
	/// <summary>
	/// The base of every filter: runs the filter's own work on a frame, then hands the frame on to
	/// its successor.
	/// </summary>
	internal abstract class FrameFilter : IFrameFilter
	{
		void IFrameFilter.ProcessFrame(ref Image frame, DateTime frameArrivedTime)
		{
			ProcessFrame(ref frame, frameArrivedTime);
			m_Successor?.ProcessFrame(ref frame, frameArrivedTime);
		}

		public void SetSuccessor(IFrameFilter nextFrameFilter)
		{
			m_Successor = nextFrameFilter;
		}

		public void Dispose()
		{
			ReleaseResources();
		}

		protected abstract void ProcessFrame(ref Image original, DateTime captured);

		protected abstract void ReleaseResources();

		#region Private Fields

		private IFrameFilter m_Successor;

		#endregion
	}
}
