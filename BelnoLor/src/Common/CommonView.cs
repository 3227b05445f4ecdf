/*
 * A user-control base class whose static fields hold one skin template, action controller and
 * state machine shared by every derived view. Each setter stores only the first non-null value it
 * receives and ignores later calls. The font method needs both the template and the action
 * controller set first.
 */
#region Using Directives

using System.Windows.Forms;


using Renvaren.Controls.OutlookControls;
using Renvaren.Controls.CommonControls;

using BelnoLor.Skins;
using Sigma.Model.State;
using Sigma.Controller;

#endregion

namespace BelnoLor.Common
{
    public class CommonView : System.Windows.Forms.UserControl
    {
        protected static Sigma.Model.State.IStateMachine mIStateMachineController = null;
        protected static AbstractGenericActionController mAbstractActionController = null;
        protected static AbstractSkinTemplate theme_manager;

        public static void SetAbstractThemeManager(AbstractSkinTemplate a)
        {
            if (theme_manager == null)
            {
                theme_manager = a;
            }
        }
        public static void SetAbstractActionController(AbstractGenericActionController a)
        {
            if (mAbstractActionController == null)
            {
                mAbstractActionController = a;
            }
        }
        public static void SetStateMachineController(Sigma.Model.State.IStateMachine i)
        {
            if (mIStateMachineController == null)
            {
                mIStateMachineController = i;
            }
        }

        /// <summary>
        /// Instance accessor over the static field, so every view returns the same template object.
        /// </summary>
        public AbstractSkinTemplate ThemeManager
        {
            get { return theme_manager; }
        }

        /// <summary>
        /// If either static field is still null, this throws a NullReferenceException.
        /// </summary>
        public static void SetThemeManagerFontBasedFromCurrentFontString()
        {
            theme_manager.FontCommon = mAbstractActionController.ModelMediatorFacade.LanguageMgrController.GetCurrentFontString();
        }
    }
}
