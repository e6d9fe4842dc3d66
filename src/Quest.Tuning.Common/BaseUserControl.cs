using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors;
using Quest.Tuning.Common.Business.Concurrent;
using Quest.Tuning.SQLSvr.PlanGuide;

namespace Quest.Tuning.Common
{
    public delegate void delegate_General();

    /// <summary>
    /// A module's screen: the controller reaches it by ExecuteInUI; it hands each message to the mid UI registered under the
    /// message's UserControlID (in the UI thread), holds the concurrency rules of its jobs and the hooks to its controller.
    /// </summary>
    public class BaseUserControl : XtraUserControl
    {
        #region Fields
        private readonly Dictionary<object, BaseUserControlMidLvl> FMidUIs = new Dictionary<object, BaseUserControlMidLvl>();
        private readonly TConcurrentRules FConcurrentRules = new TConcurrentRules();
        #endregion

        public BaseUserControl(TMessageLocation aMessageLocation)
        {
        }

        #region Properties
        /// <summary>The controller's synchronous request (ProcessUIRequest): command, message, answer.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TGeneralProcInUI ExecuteInController { get; set; }

        /// <summary>The controller's dispatched request (ProcessUIRequest_Dispatcher), whose command carries the caller's id.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TGeneralProcInUI ExecuteInController_Dispatcher { get; set; }
        #endregion

        #region Methods
        /// <summary>What the controller sends to the screen.</summary>
        public virtual object ExecuteInUI(object aCommand, object aData)
        {
            return null;
        }

        internal void RegisterUserControl(object aUserControlID, BaseUserControlMidLvl aMidUI)
        {
            lock (FMidUIs)
            {
                FMidUIs[aUserControlID] = aMidUI;
            }
        }

        /// <summary>The answer of the mid UI registered under aCommand.UserControlID to aCommand.ActionCommand; null when none is.</summary>
        public object ExecuteInUIToUserControl(TCommandWithCallerID aCommand, object aData)
        {
            BaseUserControlMidLvl midUI;
            lock (FMidUIs)
            {
                FMidUIs.TryGetValue(aCommand.UserControlID, out midUI);
            }
            if (midUI == null)
            {
                return null;
            }
            if (InvokeRequired)
            {
                return Invoke(new Func<object, object, object>(midUI.ExecuteInUIFromUserControl), aCommand.ActionCommand, aData);
            }
            return midUI.ExecuteInUIFromUserControl(aCommand.ActionCommand, aData);
        }

        public void AddConcurrentRule(object aAction, object aStatus, List<object> aRefusedWhile, List<object> aAllowedBeside)
        {
            FConcurrentRules.AddConcurrentRule(aAction, aStatus, aRefusedWhile, aAllowedBeside);
        }

        public ConcurrentSearchingRtn ConcurrentManipulation(ref List<TConcurrentSearchingObj> aSearchingObjs)
        {
            return FConcurrentRules.ConcurrentManipulation(ref aSearchingObjs);
        }

        /// <summary>The search of the mid UIs' jobs; a screen that counts them for its status bar hides it.</summary>
        public virtual ConcurrentSearchingRtn ConcurrentManipulationWithCounting(ref List<TConcurrentSearchingObj> aSearchingObjs)
        {
            return ConcurrentManipulation(ref aSearchingObjs);
        }
        #endregion
    }

    /// <summary>A part of a screen registered with it under an id: it takes the screen's messages and sends its requests to the controller.</summary>
    public class BaseUserControlMidLvl : XtraUserControl
    {
        private object FUserControlID;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BaseUserControl BaseUserControlObj { get; set; }

        /// <summary>The controller's synchronous request, joined through the screen.</summary>
        [Browsable(false)]
        public TGeneralProcInUI ExecuteInController
        {
            get { return BaseUserControlObj?.ExecuteInController; }
        }

        /// <summary>Registers aMidUI with the screen under aUserControlID: the controller's answers to its requests come back to it.</summary>
        public void AddUserControlToBase(object aUserControlID, BaseUserControlMidLvl aMidUI)
        {
            aMidUI.FUserControlID = aUserControlID;
            aMidUI.BaseUserControlObj = aMidUI.BaseUserControlObj ?? BaseUserControlObj;
            BaseUserControlObj.RegisterUserControl(aUserControlID, aMidUI);
        }

        /// <summary>Sends a job to the controller's dispatcher with this mid UI's id; the controller's answer.</summary>
        public object ExecuteInController_Dispatcher(object aAction, object aMessage)
        {
            return BaseUserControlObj?.ExecuteInController_Dispatcher?.Invoke(new TCommandWithCallerID(aAction, FUserControlID), aMessage);
        }

        /// <summary>A message from the screen (the controller's answers, other mid UIs).</summary>
        public virtual object ExecuteInUIFromUserControl(object aAction, object aData)
        {
            return null;
        }
    }

    public class AsyncOnSizeChangedBaseUserControlMidLvl : BaseUserControlMidLvl
    {
    }
}
