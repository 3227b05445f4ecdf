/*
 * Animates the scroll positions of scroll and list views from a start point to an end point over a
 * fixed duration. Callers queue targets with AnimateElement, which keeps an entry only when its
 * AnimationInfo reports something to animate. DoAnimation then runs all queued entries together on
 * the calling thread and empties the queue. Both the total duration and each elapsed time pass
 * through the cubic function before positions are sampled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Renvaren.UIElements.Internals
{
	internal class ScrollAnimationHelper
	{
		/// <summary>
		/// Maps time to curve time; applied to the whole duration when queuing and to each elapsed
		/// sample during the run.
		/// </summary>
		Renvaren.UIElements.Effects.IEffectMath m_math;
		uint m_animationDuration;
		List<AnimationInfo> m_list = new List<AnimationInfo>();

		public ScrollAnimationHelper(uint duration)
		{
			m_math = new Effects.PositiveCubicFunc();
			m_animationDuration = duration;
		}

		public void AnimateElement(UIScrollView element, Point to)
		{
			AnimationInfo info = new AnimationInfo(element, element.ScrollPosition, to, (uint)m_math.Function(m_animationDuration));
			if (info.m_animate)
				m_list.Add(info);
		}

		public void AnimateElement(UIListView element, int selFrom, int selTo)
		{
			// Both list indices become scroll positions, so the animation runs between the two
			// items.
			Point from = element.IndexToScrollPos(selFrom);
			Point to = element.IndexToScrollPos(selTo);

			AnimationInfo info = new AnimationInfo(element, from, to, (uint)m_math.Function(m_animationDuration));
			if (info.m_animate)
				m_list.Add(info);
		}

		public void DoAnimation()
		{
			if (m_list.Count == 0)
				return;

			uint t0 = (uint)Environment.TickCount;
			uint t1 = t0 + m_animationDuration;

			uint t = t0;
			// Every element is flagged as animating and given a Start position before any move, so
			// each sees Start, then Scroll updates, then End.
			foreach (AnimationInfo info in m_list)
			{
				System.Diagnostics.Debug.Assert(info.m_element is UIRectangle);
				((UIRectangle)info.m_element).SetFlags(ElementInternalFlags.IsAnimating);
				info.m_element.SetScrollPosition(info.m_startPosition, ScrollType.Start);
			}

			t = (uint)Environment.TickCount;
			// Busy-waits until the duration has passed, so the method does not return before then.
			// Elements already at their end point are skipped, and a Scroll update is sent only
			// when the sampled point differs from the current one.
			while (t1 > t)
			{
				foreach (AnimationInfo info in m_list)
				{
					Point curPos = info.m_element.ScrollPosition;

					if (curPos != info.m_endPosition)
					{
						int time = (int)m_math.Function(t - t0);
						Point newPos = info.GetPositionAtTime((int)time);

						if (newPos != curPos)
						{
							info.m_element.SetScrollPosition(newPos, ScrollType.Scroll);
						}
					}
				}
				t = (uint)Environment.TickCount;
			}

			// End positions are set whatever the last sample was, so each element finishes exactly
			// on its target.
			foreach (AnimationInfo info in m_list)
			{
				System.Diagnostics.Debug.Assert(info.m_element is UIRectangle);
				info.m_element.SetScrollPosition(info.m_endPosition, ScrollType.End);
				((UIRectangle)info.m_element).ResetFlags(ElementInternalFlags.IsAnimating);
			}
			m_list.Clear();
		}
	}
}
