/*
 * Declares a disposable frame filter that may replace the frame it receives by reference and can
 * be given a successor filter.
 */
using System;
using System.Drawing;

namespace FrameProcessor
{
	public interface IFrameFilter : IDisposable
	{
		void ProcessFrame(ref Image frame, DateTime frameArrivedTime);

		void SetSuccessor(IFrameFilter nextFrameFilter);
	}
}
