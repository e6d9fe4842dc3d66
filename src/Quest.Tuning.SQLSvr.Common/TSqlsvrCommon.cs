using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraGrid.Views.Base;

namespace Quest.Tuning.SQLSvr.Common
{
    public static class TSqlsvrCommon
    {
        #region Types
        /// <summary>The rows of a grid an action works on: the focused row, the selected rows, all rows of the view, or none.</summary>
        public enum TActionScope
        {
            ActionScopeNone,
            FOCUSED,
            SELECTED,
            ssSelected,
            ActionScopeSeleted,
            ALL,
            OWNED,
            ActionScopeAll
        }
        #endregion

        private const string C_Error = "Error";
        private const string C_HelpFile = "SQLOptimizerSQLServer.chm";

        /// <summary>The engine's error as an exception when the message is an &lt;Error&gt;; null for any other message.</summary>
        public static Exception IsErrorMessage(string aXml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(aXml)))
            {
                reader.MoveToContent();
                return reader.Name == C_Error ? new Exception(reader.ReadElementContentAsString()) : null;
            }
        }

        #region Grid rows
        /// <summary>The rows of aView in aScope (in view order: filtered and sorted) that are T and pass aFilter (when given).</summary>
        public static IEnumerable<T> GetRows<T>(ColumnView aView, TActionScope aScope, Predicate<T> aFilter) where T : class
        {
            IEnumerable<int> lHandles;
            switch (aScope)
            {
                case TActionScope.FOCUSED:
                    lHandles = new[] { aView.FocusedRowHandle };
                    break;
                case TActionScope.SELECTED:
                case TActionScope.ssSelected:
                case TActionScope.ActionScopeSeleted:
                    lHandles = aView.GetSelectedRows();
                    break;
                case TActionScope.ALL:
                case TActionScope.OWNED:
                case TActionScope.ActionScopeAll:
                    lHandles = AllHandles(aView.RowCount);
                    break;
                default:
                    lHandles = new int[0];
                    break;
            }
            foreach (int lHandle in lHandles)
            {
                T lRow = aView.GetRow(lHandle) as T;
                if (lRow != null && (aFilter == null || aFilter(lRow)))
                {
                    yield return lRow;
                }
            }
        }

        private static IEnumerable<int> AllHandles(int aCount)
        {
            for (int i = 0; i < aCount; i++)
            {
                yield return i;
            }
        }
        #endregion

        #region Help
        /// <summary>The product's help file, beside the program.</summary>
        public static string GetSqlHelpFile()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, C_HelpFile);
        }

        /// <summary>Hands the help file and the topic to the system's help viewer.</summary>
        public static void ShowSqlHelpTopic(Control aParent, int aTopicID)
        {
            Help.ShowHelp(aParent, GetSqlHelpFile(), HelpNavigator.TopicId, aTopicID.ToString());
        }
        #endregion
    }
}
