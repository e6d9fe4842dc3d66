/*
 * Shows an intro panel for managing plan guides: its button raises Desc_Create_PGSession to
 * subscribers, its link opens a SQL help topic, and on load the help provider gets the SQL help
 * file and that same topic.
 */
using System;
using System.Windows.Forms;

using Quest.Tuning.Preferences;
using Quest.Tuning.SQLSvr.Common;
using Quest.Tuning.Common;

namespace Quest.Tuning.SQLSvr.PlanGuide
{
	public partial class ucPlanGuideDesc : AsyncOnSizeChangedBaseXtraUserControl
	{

		public event delegate_General Desc_Create_PGSession;

        public ucPlanGuideDesc()
		{
			InitializeComponent();
		}

		private void btnCreateSession_Click(object sender, EventArgs e)
		{
			// With no subscriber attached, a click does nothing.
			if (Desc_Create_PGSession != null)
			{
				Desc_Create_PGSession();
			}
		}


		private void hypMoreInfo_Click(object sender, EventArgs e)
		{
			TSqlsvrCommon.ShowSqlHelpTopic(this, HelpTopics.SQL11_ManageAttachedPlanGuidesHelp);
		}

		private void initHelp()
		{
			hpManageGuide.HelpNamespace = TSqlsvrCommon.GetSqlHelpFile();
			THelpFile.AssignHelpTopic(hpManageGuide, this, HelpTopics.SQL11_ManageAttachedPlanGuidesHelp);
		}
		private void ucPlanGuideDesc_Load(object sender, EventArgs e)
		{
            // The help setup runs only at run time, not inside the designer.
            if (!this.DesignMode)
            {
                initHelp();
            }
		}

	}
}
