/*
 * Lets callers get a reference section's panel as a UIUserPanel.
 */
using Renvaren.UIElements;

namespace BelnoLor.Autotest
{
    public interface IReferenceSection
    {
        UIUserPanel SectionView { get; }
    }
}
