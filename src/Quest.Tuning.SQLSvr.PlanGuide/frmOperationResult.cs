/*
 * A dialog that shows the per-plan-guide results of an enable, disable, delete or validate action
 * inside an embedded result control. The action-based constructor sets the caption, tells the
 * control which action it shows, and loads the saved column layout for that action. Callers then
 * supply rows through BindingData and header totals through UpdateResultHeader. The form cannot
 * close while the control reports a job in progress; otherwise the layout is saved for the same
 * action. OnUpdatePGSession is raised on every close attempt, including one that is cancelled.
 */
using System.Windows.Forms;
using Quest.Tuning.Common;
using Quest.Tuning.MessageBox;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
    public partial class frmOperationResult : BaseXtraForm
    {
        #region delegates
        public event delegate_Update OnUpdatePGSession;
        #endregion

        #region Field
        /// <summary>
        /// The action decides both the layout key used for saving on close and the name shown in
        /// the warning when closing is blocked.
        /// </summary>
        private TAction FAction;
        #endregion

        #region Method
        public frmOperationResult()
        {
            InitializeComponent();
        }

        /// <summary>
        /// With this constructor FAction keeps its default value, and the control is never given an
        /// action or layout.
        /// </summary>
        public frmOperationResult(string aCaption)
            : this()
        {
            Text = aCaption;
        }

        public frmOperationResult(TAction aAction)
            : this()
        {
            // An action not listed here keeps the caption set by the designer, "Validation
            // Result".
            switch (aAction)
            {
                case TAction.EnablePG:
                case TAction.EnableAllPG:
                    Text = "Enable Result";
                    break;
                case TAction.DisablePG:
                case TAction.DisableAllPG:
                    Text = "Disable Result";
                    break;
                case TAction.DeleteAllPG:
                case TAction.DeletePG:
                    Text = "Delete Result";
                    break;
                case TAction.ValidateAllPG:
                case TAction.ValidatePG:
                    Text = "Validation Result";
                    break;
            }
            FAction = aAction;
            // The control gets the action before LoadLayout, so the layout is loaded for that
            // action.
            ucResult.SetCurrentAction(aAction);
            ucResult.LoadLayout(aAction);
        }

        public void BindingData(object aDataSource)
        {
            ucResult.SetDataSource(aDataSource);
        }

        public void UpdateResultHeader(object aObject)
        {
            // The cast throws if the object is not a PlanGuideResult; a null reference passes
            // through the cast to the control.
            ucResult.UpdateHeader((PlanGuideResult)aObject);

        }

        /// <summary>
        /// Before you close the form it should check whether there are jobs
        /// whether can change form close or not please refer to the jobs.
        /// </summary>
        private void frmOperationResult_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If FAction is not among the cases, sPGActionName stays null and the formatted
            // warning has an empty action name.
            if (ucResult.AnyJobInProcess)
            {
                string sPGActionName = null;
                switch (FAction)
                {
                    case TAction.EnablePG:

                        sPGActionName = "Enable Selected Plan Guides";
                        break;
                    case TAction.EnableAllPG:

                        sPGActionName = "Enable All Plan Guides";
                        break;
                    case TAction.DisablePG:

                        sPGActionName = "Disable Selected Plan Guides";
                        break;
                    case TAction.DisableAllPG:

                        sPGActionName = "Disalbe All Plan Guides";
                        break;
                    case TAction.DeleteAllPG:

                        sPGActionName = "Delete All Plan Guides";
                        break;
                    case TAction.DeletePG:

                        sPGActionName = "Delete Selected Plan Guides";
                        break;
                    case TAction.ValidateAllPG:

                        sPGActionName = "Validate All Plan Guides";
                        break;
                    case TAction.ValidatePG:

                        sPGActionName = "Validate Selected Plan Guides";
                        break;
                }
                ShowMessage.Warning(string.Format(rsString.Warning_Message, sPGActionName), "Failed to process request", MessageBoxButtons.OK);
                // Cancelling keeps the form open, and the layout is not saved on this attempt.
                e.Cancel = true;
            }
            else
            {
                ucResult.SaveLayout(FAction);
            }
            // The event fires after both branches, so subscribers are notified even when closing
            // was cancelled.
            if (OnUpdatePGSession != null)
            {
                OnUpdatePGSession();
            }
        }
        #endregion

    }
}
