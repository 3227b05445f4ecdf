namespace BelnoLor.Common
{
    /// <summary>
    /// This interface is internal, so only code in this assembly can implement it. Add takes no
    /// arguments and returns nothing.
    /// </summary>
    internal interface IAddable
    {
        /// <summary>
        /// Adds this instance.
        /// </summary>
        void Add();

    }

    /// <summary>
    /// Defines the editable control type
    /// </summary>
    public enum EditableControlTypeEnum
    {
        /// <summary>
        /// The site edit
        /// </summary>
        SiteEdit,
        /// <summary>
        /// The site create
        /// </summary>
        SiteCreate
       
    };
}
