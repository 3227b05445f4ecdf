/*
 * Defines what a ListControlTypeB view needs from a list source: a title, the item strings, a way
 * to read the current choice and a way to apply a chosen index. The action controller is kept in
 * one static field shared by every strategy and is set through SetAbstractGenericActionController.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sigma.Model.Data;
using Sigma.Model.Interfaces;
using Sigma.Model.Localization;
using Sigma.Model.Mediator;
using Sigma.Model.CustomUnits;
using Sigma.Model.Utilities;
using Renvaren.UIElements;
using BelnoLor.Base;
using BelnoLor.Skins;
using Sigma.Controller;


namespace BelnoLor.Common
{
    public abstract class AbstractListControlTypeBStrategy
    {
        protected List<string> mListString = new List<string>();
        protected static Sigma.Controller.AbstractGenericActionController mAbstractActionController;
        protected AbstractListControlTypeBStrategy()
        {

        }

        public static void SetAbstractGenericActionController(Sigma.Controller.AbstractGenericActionController a)
        {
            mAbstractActionController = a;
        }
        public abstract string title
        {
            get;
        }
        public abstract List<String> Item_List
        {
            get;
        }
        public abstract void SetSelectedItem(int selected_index);
        public abstract string GetItemSelected();
        /// <summary>
        /// Goes back to the previous UI state first and then pushes the settings to the remote
        /// side. The static controller must already be set, or this call fails.
        /// </summary>
        protected void protGoBackAndPushMessageToRemote()
        {
            //BACK
            mAbstractActionController.ModelMediatorFacade.StateMachineController.BackPrevUIState();
            //SEND
            mAbstractActionController.ModelMediatorFacade.PushMessageController.PushSettingsToRemote();
        }
    }




}
