using System.Windows.Forms;

namespace Quest.Tuning.Common
{
    /// <summary>The topic ids of the product's help file.</summary>
    public static class HelpTopics
    {
        public const int PlanGuide = 1050;
        public const int PGSessionTabs = 1051;
        public const int PGQueryText = 1052;
        public const int PGDetail = 1053;
        public const int SQL11_ManageAttachedPlanGuidesHelp = 1057;
    }

    public static class THelpFile
    {
        /// <summary>F1 on aControl shows topic aTopicID of aProvider's help file (Help.ShowHelp, through the HelpProvider).</summary>
        public static void AssignHelpTopic(HelpProvider aProvider, Control aControl, int aTopicID)
        {
            aProvider.SetHelpNavigator(aControl, HelpNavigator.TopicId);
            aProvider.SetHelpKeyword(aControl, aTopicID.ToString());
            aProvider.SetShowHelp(aControl, true);
        }
    }
}
