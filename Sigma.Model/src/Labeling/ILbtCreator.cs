/*
 * Accepts arrays of text and is IDisposable, so callers should dispose it when done.
 */
using System;

namespace Sigma.Model.Labeling
{
	public interface ILbtCreator : IDisposable
	{
		void PutText(string[] txt);
	}
}
