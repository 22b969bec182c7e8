/*
 * Tween that interpolates a float value in a straight line from "from" to "to".
 */
using UnityEngine;
namespace uTools
{
	public class uTweenValue : uTweener
	{
		public float from;
		public float to;

		private float mValue;

		public float value { get { return mValue; } set { mValue = value; } }

		protected virtual void ValueUpdate (float value, bool isFinished) { }

		protected override void OnUpdate (float factor, bool isFinished)
		{
			// For example, with from 2, to 10 and factor 0.25, value becomes 4; subclasses get it
			// through ValueUpdate.
			value = from + factor * (to - from);
			ValueUpdate(value, isFinished);
		}
	}
}
