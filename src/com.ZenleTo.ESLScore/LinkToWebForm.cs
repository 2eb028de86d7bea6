/*
 * Lets the user pick a contest web site, sign in, list that site's contests covering the current
 * contest's date, and link the current contest to one of them. The constructor binds the site
 * list, and selecting a site loads `webProviderRow` before `Load` fills in the saved credentials.
 * `Shown` can start the listing at once. `ListContests_Click` saves the credentials, picks
 * `providerImpl` and fills the grid. `OkButton_Click` then uses the selected grid row and
 * `providerImpl` to link and push the current contest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.Properties;

namespace com.ZenleTo.ESLScore
{
    public partial class LinkToWebForm : Form
    {
        /// <summary>
        /// Supplies the master data set, the current contest, the table adapter and the remote-link
        /// fields that this dialog writes.
        /// </summary>
        ESLScoreForm mainForm;
        /// <summary>
        /// Set by `Load` only when a saved user ID and decrypted password are both non-empty;
        /// `Shown` reads it to list contests without a click.
        /// </summary>
        bool autoList;
        List<ESLMasterDataSet.WebProviderRow> webLinkProviders;
        /// <summary>
        /// The provider chosen in `cbSite`. It is null if no provider matches, which is why its
        /// uses are wrapped in try/catch with empty-string fallbacks.
        /// </summary>
        ESLMasterDataSet.WebProviderRow webProviderRow;
        /// <summary>
        /// Assigned in `ListContests_Click` from the row's `ImplName`, and reused by OK to create a
        /// contest on the server.
        /// </summary>
        ILinkProvider providerImpl;
        SimpleEncryption simpleEncryption = new SimpleEncryption();

        public LinkToWebForm() {
            InitializeComponent();
        }

        /// <summary>
        /// `DisplayMember` and `ValueMember` are set before `DataSource`, and `SelectedValue` after
        /// it, so the binding selects the last used site and raises `cbSite_SelectedIndexChanged`
        /// before `Load` runs.
        /// </summary>
        public LinkToWebForm(ESLScoreForm mainForm) {
            this.mainForm = mainForm;
            InitializeComponent();
            webLinkProviders = mainForm.ESLMasterDB.WebProvider.Where(rp => rp.ProviderType == (int)ESLClasses.LinkProvider.Types.SendContest).OrderBy(rp => rp.DisplayName).ToList();
            int lastSite = Settings.Default.WebLinkProvider;
            cbSite.DisplayMember = "DisplayName";
            cbSite.ValueMember = "ProviderId";
            cbSite.DataSource = webLinkProviders;
            cbSite.SelectedValue = lastSite;
        }

        /// <summary>
        /// With no row selected the click does nothing and the dialog stays open.
        /// </summary>
        void OkButton_Click(object sender, EventArgs e) {
            if (contestGridView.SelectedRows.Count == 0) {
                return;
            }
            // Verify that the user has selected a contest from the server and if not, create it
            LinkContest selectedContest = (LinkContest)contestGridView.SelectedRows[0].DataBoundItem;

            // A `ContestId` of -1 marks a contest not yet on the server; only the ALES provider
            // creates it, using the current contest's date as both start and end date.
            if (selectedContest.ContestId == -1 && webProviderRow.ImplName == "ALESLinkProvider1") {
                selectedContest.ContestId = providerImpl.CreateContest(webProviderRow, ContestSitePassword.Text, selectedContest.SharedTabModuleId, mainForm.currentContest.getName(), mainForm.currentContest.date, mainForm.currentContest.date, mainForm.currentContest.ClubName, mainForm.currentContest.CDName);
            }
            // Copy linking information from the selected contest into the Contest structure for this contest
            mainForm.currentContest.ContestId = selectedContest.ContestId;
            // A new `RemoteContest` is built from the same two IDs so its state matches the values
            // just stored.
            mainForm.currentContest.ContestAdminModuleId = selectedContest.SharedTabModuleId;
            mainForm.currentContest.remoteContest = new RemoteContest(selectedContest.SharedTabModuleId, selectedContest.ContestId);
            mainForm.currentContest.UpdateContest();

            // Sync is switched to automatic before the first push.
            mainForm.currentContest.remoteContest.syncStatus = RemoteContest.SyncStatus.Automatic;
            mainForm.currentContest.AutomaticPushToRemoteContest(mainForm);

            DialogResult = DialogResult.OK;
            Close();
        }

        private void LinkToWebForm_Load(object sender, EventArgs e) {
            try {
                ContestSiteUserId.Text = webProviderRow.Login;
            } catch {
                ContestSiteUserId.Text = "";
            }
            SavePasswordCheckBox.Checked = Settings.Default.ContestSitePasswordSaveOption;
            if(SavePasswordCheckBox.Checked) {
                try {
                    ContestSitePassword.Text = simpleEncryption.Decrypt(webProviderRow.EncryptedPassword);
                } catch {
                    ContestSitePassword.Text = "";
                }
                // Auto-listing needs both fields filled; otherwise the user is prompted.
                if(ContestSiteUserId.Text.Length > 0 && ContestSitePassword.Text.Length > 0) {
                    autoList = true;
                } else {
                    showStartMessage();
                }
            } else {
                showStartMessage();
            }
        }

        private void showStartMessage() {
            showStatus("Enter your ID and Password and press \"List Contests\" to start");
        }

        void ListContests_Click(object sender, EventArgs e) {
            try {
                webProviderRow.Login = ContestSiteUserId.Text;
            } catch {
                webProviderRow.Login = "";
            }
            Settings.Default.ContestSitePasswordSaveOption = SavePasswordCheckBox.Checked;
            if(SavePasswordCheckBox.Checked) {
                try {
                    webProviderRow.EncryptedPassword = simpleEncryption.Encrypt(ContestSitePassword.Text);
                } catch {
                    webProviderRow.EncryptedPassword = "";
                }
            } else {
                webProviderRow.EncryptedPassword = "";
            }
            Settings.Default.Save();
            mainForm.webProviderTableAdapter.Update(webProviderRow);
            // Marks the written row unchanged so later `Update` calls don't resend it.
            mainForm.ESLMasterDB.WebProvider.AcceptChanges();
            mainForm.remoteLinkUserId = webProviderRow.Login;
            mainForm.remoteLinkPassword = ContestSitePassword.Text;
            mainForm.remoteLinkUrlRoot = "http://" + webProviderRow.Host;
            try {
                Cursor.Current = Cursors.WaitCursor;
                // Any other `ImplName` leaves `providerImpl` as it was; if that is null, the call
                // below throws and is reported by the catch.
                if(webProviderRow.ImplName == "ESLLinkProvider1") {
                    providerImpl = new LinkProviderESL1();
                } else if(webProviderRow.ImplName == "ALESLinkProvider1") {
                    providerImpl = new LinkProviderALES1();
                }
                showStatus("Getting contest list ...");
                string resultMessage;
                List<LinkContest> eventList = new List<LinkContest>();
                List<LinkContest> eventsFromServer = providerImpl.GetEventList(webProviderRow, ContestSitePassword.Text, out resultMessage);
                DateTime currentDate = mainForm.currentContest.date;
                foreach(LinkContest lc in eventsFromServer) {
                    // `&&` binds tighter than `||`: a contest whose dates span the current date
                    // (start Mar 1, end Mar 3, contest Mar 2) is kept, one ending Mar 1 is
                    // dropped, and -1 placeholders are always kept.
                    if(lc.StartDate.Date <= currentDate && lc.EndDate.Date >= currentDate || lc.ContestId == -1) {
                        eventList.Add(lc);
                    }
                }
                if(eventList.Count == 0) {
                    showStatus("No contests available for you to link to");
                } else {
                    showStatus("Select from available contests and press \"Link to Selected Contest\"");
                }
                // Only the designer's columns are shown; binding the list raises `RowsAdded`,
                // which fills the contest text.
                contestGridView.AutoGenerateColumns = false;
                contestGridView.DataSource = eventList;
            } catch(Exception ex) {
                showStartMessage();
                MessageBox.Show("Download failed: " + ex.Message, "Unable to connect", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            } finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs after the form is visible, so the status text and wait cursor show during an
        /// automatic listing.
        /// </summary>
        private void LinkToWebForm_Shown(object sender, EventArgs e) {
            ListContests.Focus();
            if (autoList) {
                ListContests_Click(null, null);
            }
        }

        private void showStatus(string statusMessage) {
            StatusLabel.Text = statusMessage;
            // Forces a repaint now, because the listing runs on the UI thread and would otherwise
            // block the new text from showing.
            StatusLabel.Update();
        }

        /// <summary>
        /// Each added row reads the bound `LinkContest` at the same index. A start date of March 5
        /// and a name of Spring give "Mar 05: Spring" (month name per the current culture); -1
        /// placeholders show the indented name without a date.
        /// </summary>
        private void contestGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e) {
            for (int i = 0; i < e.RowCount; ++i) {
                DataGridViewRow row = contestGridView.Rows[e.RowIndex + i];
                // Make sure the select check box isn't selected.
                row.Cells[0].Value = false;
                string format = "{0:MMM dd}: {1}";
                if (((List<LinkContest>)(contestGridView.DataSource)).ElementAt(e.RowIndex + i).ContestId == -1) { 
                    format = "            {1}";
                }
                // Format the contest column to include the date of the event.
                row.Cells["ContestColumn"].Value = 
                    string.Format(format, ((List<LinkContest>)(contestGridView.DataSource)).ElementAt(e.RowIndex + i).StartDate,
                    ((List<LinkContest>)(contestGridView.DataSource)).ElementAt(e.RowIndex + i).Name);
            }
        }

        /// <summary>
        /// Clearing the grid keeps contests listed for the previous site from being linked. Any
        /// exception, such as a null row or a non-int selected value, blanks both credential
        /// fields.
        /// </summary>
        private void cbSite_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                webProviderRow = webLinkProviders.Where(rp => rp.ProviderId == (int)cbSite.SelectedValue).FirstOrDefault();
                ContestSiteUserId.Text = webProviderRow.Login;
                Settings.Default.WebLinkProvider = (int)cbSite.SelectedValue;
                Settings.Default.Save();
                contestGridView.DataSource = null;
                SavePasswordCheckBox.Checked = Settings.Default.ContestSitePasswordSaveOption;
                if (SavePasswordCheckBox.Checked) {
                    try {
                        ContestSitePassword.Text = simpleEncryption.Decrypt(webProviderRow.EncryptedPassword);
                    } catch {
                        ContestSitePassword.Text = "";
                    }
                } else {
                    ContestSitePassword.Text = "";
                }
            } catch {
                ContestSiteUserId.Text = "";
                ContestSitePassword.Text = "";
            }

        }
    }
}
