using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Tuning.SQLSvr.Business.Common;

namespace Quest.Tuning.SQLSvr.Common
{
    /// <summary>
    /// The databases of a server in a lookup editor (DatabaseEditor). Its DataSource is one list, kept for the control's life
    /// and refilled for each server, so that editors sharing it follow.
    /// </summary>
    public class ucDBSchemaList : XtraUserControl
    {
        #region Types
        public enum EditorDisplayMode
        {
            Editor
        }

        /// <summary>A database of the list: its name (the value) and the text shown.</summary>
        public class TDatabaseItem
        {
            public string DBName { get; set; }
            public string DBNameDisplay { get; set; }
        }
        #endregion

        private readonly BindingList<TDatabaseItem> FDatabases = new BindingList<TDatabaseItem>();

        public ucDBSchemaList()
        {
            DatabaseEditor = new LookUpEdit();
            DatabaseEditor.Dock = DockStyle.Fill;
            DatabaseEditor.Properties.DisplayMember = "DBNameDisplay";
            DatabaseEditor.Properties.ValueMember = "DBName";
            DatabaseEditor.Properties.NullText = "<Default>";
            DatabaseEditor.Properties.DataSource = FDatabases;
            DatabaseEditor.EditValueChanged += (s, e) => SelectedDBChanged?.Invoke(this, EventArgs.Empty);
            Controls.Add(DatabaseEditor);
            Height = DatabaseEditor.Height;
        }

        #region Properties and events
        public event EventHandler SelectedDBChanged;

        public LookUpEdit DatabaseEditor { get; }

        public EditorDisplayMode EditorDisplay { get; set; }

        /// <summary>The server whose databases InitialDBAndSchemaListWithCheckConnection lists.</summary>
        public TDBAccessHelper DBAccessHelper { get; set; }

        /// <summary>Why the last listing failed; null when it worked.</summary>
        public string ErrorMessage { get; private set; }

        /// <summary>The database chosen; empty: the login's default. Setting it raises SelectedDBChanged when it changes.</summary>
        public string SelectedDatabase
        {
            get { return Convert.ToString(DatabaseEditor.EditValue); }
            set { DatabaseEditor.EditValue = value; }
        }
        #endregion

        /// <summary>Lists the databases of DBAccessHelper's server; when the server cannot be reached the list is empty and ErrorMessage tells why.</summary>
        public void InitialDBAndSchemaListWithCheckConnection()
        {
            FDatabases.RaiseListChangedEvents = false;
            FDatabases.Clear();
            ErrorMessage = null;
            try
            {
                foreach (string lName in DBAccessHelper.GetDatabaseList())
                {
                    FDatabases.Add(new TDatabaseItem { DBName = lName, DBNameDisplay = lName });
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
            FDatabases.RaiseListChangedEvents = true;
            FDatabases.ResetBindings();
        }
    }
}
