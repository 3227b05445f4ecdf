/*
 * Inspection probe view callbacks: state changes, focus and magnification changes, settings
 * initialization, and inspection.
 */
using Sigma.Model.Data;

namespace Sigma.Model.Interfaces
{
	public interface IViewInspectionProbe
	{
		void setState(InspectionProbeStateE state);
		void focusChanged();
		void initSettings();
		void magnificationChanged(bool IsMagnified);
		void onInspect();
	}
}
