/*
 * Lists the contests that a download site offers, and turns the ticked ones into local contest
 * files. The site list holds the master web providers of GetContest type. ListContests_Click
 * writes the login, and the encrypted password when the save option is on, back to the provider
 * row and the database. It then picks the IWebProvider implementation and fills the grid from it.
 * providerImpl is set only there, so creating contests depends on a prior listing.
 * CreateContests_Click passes the ticked ids to that implementation, which calls back into
 * updateMasterDatabase, createContest and copyPilotToContest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using com.ZenleTo.ESLScore.Properties;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// File > Load contest from internet: lists the contests a download site offers, and for the
    /// picked ones creates one contest file per contest day with its attendees, merging the
    /// attendees into the master pilots. downloadedContests holds the new files' paths.
    /// </summary>
    public partial class CreateContestFromInternetForm : Form
    {
        /// <summary>
        /// Source of the master WebProvider table and of the adapter that saves the login.
        /// </summary>
        ESLScoreForm mainForm;
        List<ESLMasterDataSet.WebProviderRow> webProviders;
        ESLMasterDataSet.WebProviderRow webProviderRow;
        IWebProvider providerImpl;
        SimpleEncryption simpleEncryption = new SimpleEncryption();
        /// <summary>
        /// This form's own master dataset, separate from mainForm.ESLMasterDB. updateMasterDatabase
        /// fills it, and copyPilotToContest looks pilots up in it, so pilots are found only after
        /// that call has run.
        /// </summary>
        ESLMasterDataSet masterDB = new ESLMasterDataSet();
        ESLMasterDataSetTableAdapters.PilotTableAdapter masterPilotTableAdapter = new ESLMasterDataSetTableAdapters.PilotTableAdapter();

        public List<string> downloadedContests = new List<string>();

        public CreateContestFromInternetForm(ESLScoreForm mainForm)
        {
            this.mainForm = mainForm;
            InitializeComponent();
            // Only providers whose ProviderType equals GetContest, sorted by display name, taken
            // as a list when the form opens.
            webProviders = mainForm.ESLMasterDB.WebProvider.Where(rp => rp.ProviderType == (int)ESLClasses.LinkProvider.Types.GetContest).OrderBy(rp => rp.DisplayName).ToList();
            cbSite.DisplayMember = "DisplayName";
            cbSite.ValueMember = "ProviderId";
            cbSite.DataSource = webProviders;
            // Only the explicitly defined columns show, and CreateContests_Click relies on one of
            // them being named SelectColumn.
            contestGridView.AutoGenerateColumns = false;
            showStartMessage();
        }

        private void cbSite_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the site clears the grid, so contests listed for another site can no longer
            // be ticked.
            webProviderRow = cbSite.SelectedItem as ESLMasterDataSet.WebProviderRow;
            contestGridView.DataSource = null;
            // Reading Login fails when no row is selected or the typed column holds DBNull, and
            // either case shows an empty id.
            try
            {
                ContestSiteUserId.Text = webProviderRow.Login;
            }
            catch
            {
                ContestSiteUserId.Text = "";
            }
            SavePasswordCheckBox.Checked = Settings.Default.ContestSitePasswordSaveOption;
            try
            {
                // The stored password is shown only when the save option is on, and any failure to
                // read or decrypt it leaves the box empty.
                ContestSitePassword.Text = SavePasswordCheckBox.Checked ? simpleEncryption.Decrypt(webProviderRow.EncryptedPassword) : "";
            }
            catch
            {
                ContestSitePassword.Text = "";
            }
        }

        public void showStartMessage()
        {
            showStatus("Enter your ID and Password and press \"List Contests\" to start");
        }

        private void showStatus(string statusMessage)
        {
            StatusLabel.Text = statusMessage;
            // Update repaints the label at once, because the download that follows runs on the UI
            // thread.
            StatusLabel.Update();
        }

        private void ListContests_Click(object sender, EventArgs e)
        {
            if (webProviderRow == null)
            {
                return;
            }
            // the login, and the password if it is to be saved, are kept in the provider row
            webProviderRow.Login = ContestSiteUserId.Text;
            // The save option is kept in user settings, so the next site selection knows whether
            // to show the stored password.
            Settings.Default.ContestSitePasswordSaveOption = SavePasswordCheckBox.Checked;
            Settings.Default.Save();
            // With saving off, the stored password is overwritten with an empty string, which
            // removes one saved earlier.
            webProviderRow.EncryptedPassword = SavePasswordCheckBox.Checked ? simpleEncryption.Encrypt(ContestSitePassword.Text) : "";
            mainForm.webProviderTableAdapter.Update(webProviderRow);
            // Marks the saved row unchanged, so the in-memory table no longer lists it as
            // modified.
            mainForm.ESLMasterDB.WebProvider.AcceptChanges();
            // Only ImplName "ELRALIXWebProvider1" maps to an implementation; any other name leaves
            // providerImpl null.
            providerImpl = webProviderRow.ImplName == "ELRALIXWebProvider1" ? new WebProviderELRALIX1() : null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                showStatus("Getting contest list ...");
                string resultMessage;
                // The password comes from the text box rather than the stored value, so listing
                // works whether or not it is saved.
                contestGridView.DataSource = providerImpl.GetEventList(webProviderRow, ContestSitePassword.Text, out resultMessage);
                showStatus(resultMessage);
            }
            catch (Exception ex)
            {
                showStartMessage();
                MessageBox.Show("Download failed: " + ex.Message, "Unable to connect", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void CreateContests_Click(object sender, EventArgs e)
        {
            List<string> contestIds = new List<string>();
            foreach (DataGridViewRow row in contestGridView.Rows)
            {
                // EditedFormattedValue also counts a checkbox that is ticked but whose edit is not
                // yet committed.
                if (Convert.ToBoolean(row.Cells["SelectColumn"].EditedFormattedValue))
                {
                    contestIds.Add(((WebEvent)row.DataBoundItem).EventId.ToString());
                }
            }
            if (contestIds.Count == 0)
            {
                showStatus("Select at least one contest");
                return;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                showStatus("Creating contests ...");
                string resultMessage;
                // The ids are joined with '|', so ids 12 and 15 are sent as "12|15", and the
                // provider splits them again.
                downloadedContests = providerImpl.GetSelectedContests(this, webProviderRow, ContestSitePassword.Text, string.Join("|", contestIds), out resultMessage);
            }
            catch (Exception ex)
            {
                showStartMessage();
                MessageBox.Show("Download failed: " + ex.Message, "Unable to connect", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            // When no contest file comes back, the form stays open for another try.
            if (downloadedContests.Count > 0)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Adds the attendees (columns AMANumber, FirstName, LastName, FlightClass, Channel) that
        /// the master pilots lack; pilots already there get the downloaded data when updateExisting.
        /// </summary>
        public void updateMasterDatabase(DataTable attendees, bool updateExisting)
        {
            // Reloads the master pilots on every call, so lookups see what is in the database now.
            DataUtils.fillMasterPilotTableAdapter(ref masterPilotTableAdapter, masterDB);
            foreach (DataRow attendee in attendees.Rows)
            {
                string amaNumber = attendee["AMANumber"].ToString();
                // Find searches on the Pilot table's primary key, which it matches here against
                // the attendee's AMANumber.
                DataRow pilot = masterDB.Pilot.Rows.Find(amaNumber);
                bool isNew = pilot == null;
                if (isNew)
                {
                    pilot = masterDB.Pilot.NewRow();
                    pilot["PilotID"] = -1;
                    pilot["AMANumber"] = amaNumber;
                    pilot["AvgContestScore"] = 0d;
                    // ShortName is built as "LastName, FirstName" only for new pilots; updated
                    // pilots keep theirs.
                    pilot["ShortName"] = attendee["LastName"] + ", " + attendee["FirstName"];
                }
                else if (!updateExisting)
                {
                    continue;
                }
                pilot["FirstName"] = attendee["FirstName"].ToString();
                pilot["LastName"] = attendee["LastName"].ToString();
                string flightClass = attendee["FlightClass"].ToString();
                int flightClassValue;
                // A numeric class is used as is, so "3" gives 3; any other text goes through
                // FlightClassTranslator.
                pilot["FlightClass"] = int.TryParse(flightClass, out flightClassValue) ? flightClassValue : FlightClassTranslator.toValue(flightClass);
                // An empty Channel leaves the pilot's stored channel as it was.
                if (attendee["Channel"].ToString().Length > 0)
                {
                    pilot["Channel"] = attendee["Channel"].ToString();
                }
                if (isNew)
                {
                    // New rows are added to the table before Update, so the adapter inserts them,
                    // while found rows are written as updates.
                    masterDB.Pilot.Rows.Add(pilot);
                }
                masterPilotTableAdapter.Update(pilot);
            }
        }

        /// <summary>
        /// Creates the contest file of one contest day in the default file directory, named after
        /// the contest and the day.
        /// </summary>
        public Contest createContest(string name, string location, DateTime date)
        {
            // The file is named after the contest, followed by the day as yyyy-MM-dd, so each day
            // of a multi-day contest gets its own file. The remaining arguments are fixed values.
            return new Contest(Settings.Default.DefaultFileDirectory, string.Format("{0} {1:yyyy-MM-dd}", name, date), date, location,
                Contest.Format.SeededMOM, 8, Contest.LandingFormat.Bonus, "A", 100, 0, 100, false, "", "");
        }

        /// <summary>
        /// Adds a master pilot to the contest, on the given channel if one is given.
        /// </summary>
        public void copyPilotToContest(string amaNumber, string primaryChannel, Contest contest)
        {
            // Attendees missing from the master pilots are skipped without notice.
            DataRow pilot = masterDB.Pilot.Rows.Find(amaNumber);
            if (pilot == null)
            {
                return;
            }
            // Channel order: the given primary channel, then the pilot's stored Channel, then
            // "2.4G" when that column is DBNull.
            string channel = primaryChannel ?? (pilot["Channel"] as string ?? "2.4G");
            ESLScoreDBTableAdapters.PilotTableAdapter pilotTableAdapter = new ESLScoreDBTableAdapters.PilotTableAdapter();
            // Points the adapter at the contest's own database instead of the master one.
            pilotTableAdapter.Connection.ConnectionString = contest.getConnectionString();
            // A DBNull AvgContestScore is inserted as 0.
            pilotTableAdapter.Insert((string)pilot["FirstName"], (string)pilot["LastName"], channel, false, (int)pilot["FlightClass"],
                pilot["AvgContestScore"] as double? ?? 0d, amaNumber);
        }
    }
}
