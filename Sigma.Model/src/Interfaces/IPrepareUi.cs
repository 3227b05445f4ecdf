/*
 * Prepares a UI from an untyped argument, which implementers must cast.
 */
namespace Sigma.Model.Interfaces
{
	public interface IPrepareUi
	{
		void PrepareUi(object o);
	}
}
