/*
 * A modal dialog that builds a connection string from server, authentication, login and password,
 * lists the server's databases on demand and checks the choice on OK. The constructor splits an
 * existing profile into the fields. Opening the database drop-down calls LoadDatabases, which
 * refills the ucDBSchemaList only when the built profile differs from the one last loaded.
 * btnOK_Click opens and closes a test connection with the chosen database, then raises
 * ValidateConnection; only when both succeed does it store ConnectionProfiler and DatabaseName and
 * close with DialogResult.OK.
 */
using System;
using System.Data.Common;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Tuning.Common;
using Quest.Tuning.MessageBox;
using Quest.Tuning.SQLSvr.Business.Common;
using Quest.Tuning.SQLSvr.ConnectionPoolWrapper;

namespace Quest.Tuning.SQLSvr.Common
{
    #region TValidateConnectionEventArgs
    /// <summary>The connection that OK is about to accept; a handler refuses it with Validation false and a Message.</summary>
    public class TValidateConnectionEventArgs : EventArgs
    {
        public TValidateConnectionEventArgs(ConnectionProfile aConnProfile)
        {
            ConnProfile = aConnProfile;
        }

        public ConnectionProfile ConnProfile { get; }
        /// <summary>
        /// Starts true, so with no handler, or with handlers that leave it alone, OK accepts the
        /// connection.
        /// </summary>
        public bool Validation { get; set; } = true;
        public string Message { get; set; }
    }
    #endregion

    /// <summary>
    /// Chooses a connection: a server (typed, or one the provider finds), Windows or SQL Server login, and a database of the
    /// server. OK opens the connection, then asks ValidateConnection; a failure or a refusal keeps the dialog open with its message.
    /// </summary>
    public class frmSelectConnection : XtraForm
    {
        #region Constants
        /// <summary>
        /// Index of SQL Server Authentication in cmbAuthentication's items; index 0 is Windows
        /// Authentication.
        /// </summary>
        private const int C_SqlLogin = 1;
        private const int C_HelpTopic = 1010;
        private const string C_NoServer = "Enter or choose a server.";
        #endregion

        #region Controls
        private readonly ComboBox cmbServer = new ComboBox();
        private readonly ComboBox cmbAuthentication = new ComboBox();
        private readonly TextBox txtLogin = new TextBox();
        private readonly TextBox txtPassword = new TextBox();
        private readonly ucDBSchemaList ucDatabase = new ucDBSchemaList();
        #endregion

        /// <summary>
        /// The profile whose databases the list now holds; it is set back to null after a failed
        /// load, so the next drop-down tries again.
        /// </summary>
        private string FLoadedProfile;

        /// <summary>aConnectionProfile and aDatabase fill the dialog; aUser and aModule (who opens it) change nothing in the database-only mode.</summary>
        public frmSelectConnection(string aConnectionProfile, string aDatabase, string aUser, TBaseCommon.ProductModule aModule)
        {
            BuildControls();
            try
            {
                cmbServer.Items.AddRange(TConnectionManager.GetServerNames().ToArray());
            }
            catch (Exception)
            {
                // no server list: the server is typed
            }
            DbConnectionStringBuilder lBuilder = TConnectionManager.ParseProfile(aConnectionProfile);
            // The main key and its synonym are both tried, so a profile written with Server, UID
            // or PWD fills the fields as well.
            cmbServer.Text = Value(lBuilder, "Data Source", "Server");
            txtLogin.Text = Value(lBuilder, "User ID", "UID");
            txtPassword.Text = Value(lBuilder, "Password", "PWD");
            // A profile with a login selects SQL Server Authentication, otherwise Windows.
            // BuildControls must run first, because its SelectedIndexChanged handler is what
            // enables or disables login and password here.
            cmbAuthentication.SelectedIndex = txtLogin.Text.Length > 0 ? C_SqlLogin : 0;
            ucDatabase.SelectedDatabase = aDatabase;
            // Cancelling QueryPopUp keeps the list closed when no server is entered or the server
            // cannot be reached.
            ucDatabase.DatabaseEditor.QueryPopUp += (s, e) => e.Cancel = !LoadDatabases();
        }

        #region Properties and events
        /// <summary>
        /// Raised by OK only after the test connection opened; an exception thrown by a handler is
        /// caught like a connection failure and its message shown.
        /// </summary>
        public event EventHandler<TValidateConnectionEventArgs> ValidateConnection;

        public ucDBSchemaList.EditorDisplayMode DatabaseAndUserDispalyMode
        {
            get { return ucDatabase.EditorDisplay; }
            set { ucDatabase.EditorDisplay = value; }
        }

        /// <summary>The connection profile chosen (after OK).</summary>
        public string ConnectionProfiler { get; private set; }

        /// <summary>The database chosen (after OK); empty: the login's default.</summary>
        public string DatabaseName { get; private set; }
        #endregion

        /// <summary>F1 opens the connection dialog's topic (the same from every module).</summary>
        public void InitHelp(TMessageLocation aLocation)
        {
            // The HelpProvider points at the help file beside the program and opens topic
            // C_HelpTopic when F1 is pressed on this form.
            HelpProvider lHelp = new HelpProvider();
            lHelp.HelpNamespace = TSqlsvrCommon.GetSqlHelpFile();
            lHelp.SetHelpNavigator(this, HelpNavigator.TopicId);
            lHelp.SetHelpKeyword(this, C_HelpTopic.ToString());
            lHelp.SetShowHelp(this, true);
        }

        private void BuildControls()
        {
            TableLayoutPanel lGrid = TDialogLayout.NewGrid();
            TDialogLayout.AddRow(lGrid, "&Server name:", cmbServer);
            TDialogLayout.AddRow(lGrid, "&Authentication:", cmbAuthentication);
            TDialogLayout.AddRow(lGrid, "&Login:", txtLogin);
            TDialogLayout.AddRow(lGrid, "&Password:", txtPassword);
            TDialogLayout.AddRow(lGrid, "&Database:", ucDatabase);
            cmbAuthentication.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAuthentication.Items.AddRange(new object[] { "Windows Authentication", "SQL Server Authentication" });
            // Login and password can be edited only while SQL Server Authentication is selected.
            cmbAuthentication.SelectedIndexChanged += (s, e) => txtLogin.Enabled = txtPassword.Enabled = IsSqlLogin;
            txtPassword.UseSystemPasswordChar = true;
            // OK carries DialogResult.None, so the form stays open until btnOK_Click sets
            // DialogResult itself, whereas Cancel closes the dialog at once.
            TDialogLayout.InitDialog(this, "Connect to SQL Server", new Size(400, 190), lGrid,
                TDialogLayout.NewButton("OK", DialogResult.None, btnOK_Click), TDialogLayout.NewButton("Cancel", DialogResult.Cancel, null));
        }

        #region Connection
        private bool IsSqlLogin
        {
            get { return cmbAuthentication.SelectedIndex == C_SqlLogin; }
        }

        private string BuildProfile()
        {
            StringBuilder lText = new StringBuilder();
            // AppendKeyValuePair adds the separators and quotes values where the syntax needs it,
            // so a password holding ; or = stays one value. Example: server srv1 with Windows
            // login gives Data Source=srv1;Integrated Security=True. Only the server name is
            // trimmed.
            DbConnectionStringBuilder.AppendKeyValuePair(lText, "Data Source", cmbServer.Text.Trim());
            if (IsSqlLogin)
            {
                DbConnectionStringBuilder.AppendKeyValuePair(lText, "User ID", txtLogin.Text);
                DbConnectionStringBuilder.AppendKeyValuePair(lText, "Password", txtPassword.Text);
            }
            else
            {
                DbConnectionStringBuilder.AppendKeyValuePair(lText, "Integrated Security", "True");
            }
            return lText.ToString();
        }

        private static string Value(DbConnectionStringBuilder aBuilder, string aKey, string aSynonym)
        {
            object lValue;
            // Tries aKey first, then aSynonym; an absent key gives an empty string rather than
            // null, so the Length checks on the fields hold.
            return aBuilder.TryGetValue(aKey, out lValue) || aBuilder.TryGetValue(aSynonym, out lValue) ? Convert.ToString(lValue) : "";
        }

        /// <summary>Fills the database list from the server (once per connection); false, with a message, when it cannot.</summary>
        private bool LoadDatabases()
        {
            // The same check as OK, so that an empty server name never reaches a connection
            // attempt.
            if (cmbServer.Text.Trim().Length == 0)
            {
                ShowMessage.Warning(C_NoServer, MessageBoxButtons.OK);
                return false;
            }
            string lProfile = BuildProfile();
            // Comparing the whole profile means a change of server, authentication, login or
            // password reloads the list, while reopening the drop-down with unchanged fields
            // queries nothing.
            if (lProfile != FLoadedProfile)
            {
                Cursor = Cursors.WaitCursor;
                // The list reads its server from DBAccessHelper, so the helper is replaced before
                // the listing; the listing reports failure through ErrorMessage instead of
                // throwing.
                ucDatabase.DBAccessHelper = new TDBAccessHelper(lProfile);
                ucDatabase.InitialDBAndSchemaListWithCheckConnection();
                Cursor = Cursors.Default;
                if (!string.IsNullOrEmpty(ucDatabase.ErrorMessage))
                {
                    FLoadedProfile = null;
                    ShowMessage.Error(ucDatabase.ErrorMessage, MessageBoxButtons.OK);
                    return false;
                }
                FLoadedProfile = lProfile;
            }
            return true;
        }
        #endregion

        #region Events
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (cmbServer.Text.Trim().Length == 0)
            {
                ShowMessage.Warning(C_NoServer, MessageBoxButtons.OK);
                return;
            }
            string lProfile = BuildProfile();
            // Read before the test, so the stored DatabaseName is the one the test connection
            // used; an empty value means the login's default.
            string lDatabase = ucDatabase.SelectedDatabase;
            TValidateConnectionEventArgs lArgs = new TValidateConnectionEventArgs(new ConnectionProfile(lProfile));
            Cursor = Cursors.WaitCursor;
            try
            {
                // The connection is opened only as a test and disposed at once; a failure here or
                // in a ValidateConnection handler shows its message and keeps the dialog open.
                using (TConnectionManager.OpenConnection(lProfile, lDatabase))
                {
                }
                ValidateConnection?.Invoke(this, lArgs);
            }
            catch (Exception ex)
            {
                ShowMessage.Error(ex.Message, MessageBoxButtons.OK);
                return;
            }
            finally
            {
                // Restores the cursor on both paths, before any refusal message appears.
                Cursor = Cursors.Default;
            }
            if (!lArgs.Validation)
            {
                // The fields are left as typed, so the user can correct them and press OK again.
                ShowMessage.Warning(lArgs.Message, MessageBoxButtons.OK);
                return;
            }
            ConnectionProfiler = lProfile;
            DatabaseName = lDatabase;
            // Setting DialogResult closes the modal dialog; callers read ConnectionProfiler and
            // DatabaseName only after OK.
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
