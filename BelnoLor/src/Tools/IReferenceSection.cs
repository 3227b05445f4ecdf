/*
 * Contract for a reference section that exposes its panel through a read-only SectionView.
 */
using Renvaren.UIElements;

namespace BelnoLor.Tools
{
    public interface IReferenceSection
    {
        UIUserPanel SectionView { get; }
    }
}
