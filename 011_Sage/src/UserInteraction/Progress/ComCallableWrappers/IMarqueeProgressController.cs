/*
 * Contract for starting and stopping a marquee progress display, exposing its writer, its running
 * state and an event raised when that state changes.
 */
using System;

namespace Sage.UserInteraction.Progress.ComCallableWrappers
{
	public interface IMarqueeProgressController
	{
		event EventHandler ProgressStateChanged;

		IMarqueeProgressWriter Writer
		{
			get;
			set;
		}

		bool IsRunning
		{
			get;
		}

		void Start();

		void StopProgress();
	}
}
