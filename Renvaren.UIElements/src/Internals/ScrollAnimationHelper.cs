/*
 * Queues scroll animations for scroll views and list views, then plays them all together in one
 * blocking loop on the calling thread. DoAnimation first moves each queued element to its start
 * position. It then steps every element each tick, using the elapsed time passed through m_math.
 * Finally it snaps each element to its end position and empties the queue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Renvaren.UIElements.Effects;

namespace Renvaren.UIElements.Internals
{	
	internal class ScrollAnimationHelper
	{

		private List<AnimationInfo> m_list = new List<AnimationInfo>();
		private IEffectMath m_math;
		private UInt32 m_animationDuration;
		public ScrollAnimationHelper(UInt32 duration)
		{
			m_math = new PositiveCubicFunc();
			m_animationDuration = duration;
		}

		public void AnimateElement(UIScrollView element, Point to)
		{
			// The duration given to AnimationInfo goes through the same m_math.Function as the
			// elapsed time in DoAnimation, so both are on one scale.
			AnimationInfo info = new AnimationInfo(element, element.ScrollPosition, to, (UInt32)m_math.Function(m_animationDuration));
			if (info.m_animate)
				m_list.Add(info);
		}

		public void AnimateElement(UIListView element, int selFrom, int selTo)
		{
			Point posFrom = element.IndexToScrollPos(selFrom);
			Point posTo = element.IndexToScrollPos(selTo);
			AnimationInfo info = new AnimationInfo(element, posFrom, posTo, (UInt32)m_math.Function(m_animationDuration));
			if (info.m_animate)
				m_list.Add(info);
		}

		public void DoAnimation()
		{
            if (m_list.Count == 0) return;

			UInt32 start = (UInt32)Environment.TickCount;
			UInt32 end = start + m_animationDuration;
			UInt32 now = start;
			foreach (AnimationInfo animInfo in m_list)
			{
                animInfo.m_element.SetFlags(ElementInternalFlags.IsAnimating, true);
				animInfo.m_element.SetScrollPosition(animInfo.m_startPosition, ScrollType.Start);
			}

			now = (uint)Environment.TickCount;
			// Spins without yielding until the duration has elapsed; an element that has already
			// reached its end position is skipped.
			while (end > now)
			{
				foreach (AnimationInfo animInfo in m_list)
				{
					Point currPosition = animInfo.m_element.ScrollPosition;
					if (currPosition != animInfo.m_endPosition)
					{
                        
						int t = (int)m_math.Function(now - start);
						Point newPosition = animInfo.GetPositionAtTime(t);
						if (newPosition != currPosition)
							animInfo.m_element.SetScrollPosition(newPosition, ScrollType.Scroll);
					}
				}
				now = (uint)Environment.TickCount;
			}			
			foreach (AnimationInfo animInfo in m_list)
			{				
				animInfo.m_element.SetScrollPosition(animInfo.m_endPosition, ScrollType.End);
				animInfo.m_element.SetFlags(ElementInternalFlags.IsAnimating, false);
			}
			m_list.Clear();
		}
	}
}
