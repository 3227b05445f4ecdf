/*
 * Called after set-reference completes, passing the completion outcome.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IViewSetReferenceUpdate
	{
		void AfterSetReference(SetReferenceCompletedE s);
	}
}
