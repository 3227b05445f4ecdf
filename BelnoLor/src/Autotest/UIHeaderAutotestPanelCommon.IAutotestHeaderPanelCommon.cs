using Renvaren.Drawing;
using Renvaren.UIElements;
using Sigma.Model.Data;
using BelnoLor.Base;
using BelnoLor.Skins;
using System.Windows.Forms;

namespace BelnoLor.Autotest
{
    /// <summary>
    /// Register init method
    /// </summary>
    public interface IAutotestHeaderPanelCommon
    {
        /// <summary>
        /// Init themes
        /// </summary>
        /// <param name="a">a</param>
        void InitThemes(AbstractSkinTemplate a);
        /// <summary>
        /// Sets the current label text.
        /// </summary>
        /// <param name="label">The label.</param>
        void SetCurrentLabelText(string label);
        /// <summary>
        /// Sets the limit label.
        /// </summary>
        /// <param name="limitLabel">The limit label.</param>
        void SetLimitLabel(string limitLabel);
        /// <summary>
        /// Gets the ui label current label.
        /// </summary>
        /// <value>
        /// The ui label current label.
        /// </value>
        UILabel UiLabelCurrentLabel { get; }
        /// <summary>
        /// Gets the ui label limit.
        /// </summary>
        /// <value>
        /// The ui label limit.
        /// </value>
        UILabel UiLabelLimit { get; }
        /// <summary>
        /// Gets the ui image pass fail.
        /// </summary>
        /// <value>
        /// The ui image pass fail.
        /// </value>
        UIImage UiImagePassFail { get; }
        /// <summary>
        /// Gets the ui panel header.
        /// </summary>
        /// <value>
        /// The ui panel header.
        /// </value>
        UIPanel UiPanelHeader { get; }
    }
}
