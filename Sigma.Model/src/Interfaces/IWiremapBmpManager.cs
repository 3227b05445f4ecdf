/*
 * Registers controls and builds wiremap bitmaps from a test result in a given length unit.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IWiremapBmpManager
	{
		void Register(object control);

		void CreateBitMapAndAssignToMembers(SigmaTestResult sigmaTestRes, LengthUnit lengthUnit);
	}
}
