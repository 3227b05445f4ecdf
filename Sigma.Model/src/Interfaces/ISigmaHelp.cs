/*
 * Shows help, either in general or for a given UI state.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface ISigmaHelp
	{
		void Show();
		void Show(UIStates state);
	}
}
