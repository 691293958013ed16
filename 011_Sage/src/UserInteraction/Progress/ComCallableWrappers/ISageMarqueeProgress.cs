/*
 * Contract for a disposable marquee progress window: a controller is attached, ShowProgress opens
 * it with a title, text and parent window handle, and CloseProgress closes it.
 */
using System;

namespace Sage.UserInteraction.Progress.ComCallableWrappers
{
	public interface ISageMarqueeProgress : IDisposable
	{
		IMarqueeProgressController ProgressController
		{
			get;
			set;
		}

		bool IsShowingProgress
		{
			get;
		}

		void ShowProgress(string title, string text, int hParent);
		void CloseProgress();
		void SetShutdownTimer(int numMilliseconds);
		void SetAutoExpandWidth();
		void SetAlwaysOnTop();
	}
}
