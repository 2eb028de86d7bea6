using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Builds the next seeded man-on-man round. Pilots are seeded from the standings after the last
    /// round (ready pilots first, then lowest total score, class and average score), so the leaders
    /// fly in the last group. A preview round is stored with status "Preview" and "Locked" flights;
    /// starting the round it previews turns it into the real round as it was shown to the pilots.
    /// </summary>
    public partial class ConfigureRoundForm : Form
    {
        private ESLScoreForm mainForm;
        private Contest contest;
        private bool preview;
        private int roundNumber;
        // true when starting a round that was previewed: the preview round becomes the real round.
        private bool fromPreview;
        private InMemoryRound round;
        // Parallel to the list box items.
        private List<InMemoryPilot> listedPilots = new List<InMemoryPilot>();

        public ConfigureRoundForm(ESLScoreForm mainForm, Contest contest, bool preview, bool unknown)
        {
            this.mainForm = mainForm;
            this.contest = contest;
            this.preview = preview;
            InitializeComponent();
        }

        private void ConfigureRoundForm_Load(object sender, EventArgs e)
        {
            ESLScoreDB.RoundDataTable rounds = mainForm.roundTableAdapter.GetData();
            // Seeding is based on the last round that is not a preview.
            int lastRound = rounds.Where(r => r.RoundStatus != "Preview").Select(r => r.RoundNumber).DefaultIfEmpty(0).Max();
            roundNumber = lastRound + 1;
            fromPreview = !preview && rounds.Any(r => r.RoundNumber == roundNumber && r.RoundStatus == "Preview");

            Text = (preview ? "Preview Seeded Round # " : "Start Seeded Round # ") + roundNumber;
            okButton.Text = preview ? "Preview" : "Start";
            printPreviewCheckBox.Visible = preview;
            taskPicker.Value = new DateTime(9998, 1, 1, 1, Properties.Settings.Default.DefaultTaskMinutes, 0);
            round = fromPreview ? readPreviewRound() : seedRound(lastRound);
            earlierButton.Visible = laterButton.Visible = !fromPreview;
            showRound();
        }

        private InMemoryRound seedRound(int lastRound)
        {
            List<ESLScoreDB.FlightRow> lastFlights = mainForm.flightTableAdapter.GetData().Where(f => f.RoundNumber == lastRound).ToList();
            // A pilot is ready when none of their flights in the last round is still unscored.
            List<InMemoryPilot> pilots = Standings.getStandingsSummary(contest, lastRound)
                .Where(s => !s.StatusDropped)
                .Select(s => new InMemoryPilot(s.PilotID, s.ShortName, s.Channel ?? "",
                                               !lastFlights.Any(f => f.PilotID == s.PilotID && f.FlightStatus != "Scored"),
                                               s.SumOfNormalizedScore, Convert.ToDouble(s.AvgContestScore), s.FlightClass))
                .ToList();
            pilots.Sort(InMemoryRound.ComparePilotsBy_Ready_Score_Class_AvgContestScore);

            InMemoryRound seeded = new InMemoryRound(roundNumber);
            if (pilots.Count == 0)
                return seeded;
            // As for MOM groups: ceil(pilots / group size) groups, sizes within one of each other
            // (10 pilots in groups of 4 give 4, 3, 3), codes counting up from the starting group.
            int groupCount = (pilots.Count + contest.maxGroupSize - 1) / contest.maxGroupSize;
            string groupCode = contest.startingGroup;
            int index = 0;
            for (int g = 0; g < groupCount; g++)
            {
                seeded.addGroup(groupCode);
                groupCode = ((char)(groupCode[0] + 1)).ToString();
                int size = pilots.Count / groupCount + (g < pilots.Count % groupCount ? 1 : 0);
                seeded.groupList[g].pilots.AddRange(pilots.GetRange(index, size));
                index += size;
            }
            return seeded;
        }

        private InMemoryRound readPreviewRound()
        {
            InMemoryRound previewRound = new InMemoryRound(roundNumber);
            List<ESLScoreDB.PilotRow> pilots = mainForm.pilotTableAdapter.GetData().ToList();
            foreach (ESLScoreDB.FlightRow f in mainForm.flightTableAdapter.GetData().Where(f => f.RoundNumber == roundNumber).OrderBy(f => f.GroupCode).ThenBy(f => f.WinchNumber))
            {
                if (previewRound.groupList.Count == 0 || previewRound.groupList.Last().groupCode != f.GroupCode)
                    previewRound.addGroup(f.GroupCode);
                ESLScoreDB.PilotRow p = pilots.First(r => r.PilotID == f.PilotID);
                previewRound.groupList.Last().pilots.Add(new InMemoryPilot(p.PilotID, p.ShortName, (p["Channel"] as string) ?? ""));
            }
            return previewRound;
        }

        private void showRound()
        {
            groupsListBox.Items.Clear();
            listedPilots.Clear();
            string conflicts = "";
            foreach (InMemoryFlightGroup group in round.groupList)
            {
                int winch = 1;
                foreach (InMemoryPilot pilot in group.pilots)
                {
                    groupsListBox.Items.Add(string.Format("{0}  {1}  {2}  ({3}){4}{5}", group.groupCode, winch++, pilot.shortName, pilot.channel,
                                                          pilot.isPinned ? "  moved" : "", preview && !pilot.ready ? "  still flying" : ""));
                    listedPilots.Add(pilot);
                }
                // Channels only clash within a group, so each group is checked on its own.
                InMemoryRound single = new InMemoryRound(roundNumber);
                single.groupList.Add(group);
                foreach (KeyValuePair<string, List<InMemoryPilot>> conflict in InMemoryChannelConflict.getConflictDictionary(single))
                    conflicts += "Group " + group.groupCode + " channel " + conflict.Key + ": " + string.Join(" / ", conflict.Value.Select(p => p.shortName)) + "\r\n";
            }
            conflictsLabel.Text = conflicts.Length == 0 ? "No channel conflicts" : "Channel conflicts:\r\n" + conflicts;
            groupsListBox_SelectedIndexChanged(null, null);
        }

        private InMemoryPilot selectedPilot()
        {
            return groupsListBox.SelectedIndex < 0 ? null : listedPilots[groupsListBox.SelectedIndex];
        }

        private void groupsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            InMemoryPilot pilot = selectedPilot();
            earlierButton.Enabled = pilot != null && round.pilotCanMoveEarlier(pilot.pilotID);
            laterButton.Enabled = pilot != null && round.pilotCanMoveLater(pilot.pilotID);
        }

        private void moveButton_Click(object sender, EventArgs e)
        {
            InMemoryPilot pilot = selectedPilot();
            if (sender == earlierButton)
                round.movePilotEarlier(pilot.pilotID);
            else
                round.movePilotLater(pilot.pilotID);
            // A moved pilot is pinned, so later moves of other pilots do not swap them back.
            pilot.isPinned = true;
            showRound();
            groupsListBox.SelectedIndex = listedPilots.IndexOf(pilot);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (round.groupList.Count == 0)
            {
                MessageBox.Show(this, "There are no active pilots to seed.", "Unable to create round", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            int minutes = taskPicker.Value.Minute;
            int seconds = taskPicker.Value.Second;
            if (fromPreview)
            {
                mainForm.roundTableAdapter.UpdateRoundStatusByRoundNumber("Ready", roundNumber);
                mainForm.roundTableAdapter.UpdateTaskMinutesSecondsByRoundNumber(minutes, seconds, roundNumber);
                foreach (ESLScoreDB.FlightRow f in mainForm.flightTableAdapter.GetData().Where(f => f.RoundNumber == roundNumber && f.FlightStatus == "Locked"))
                {
                    // A locked flight whose online score was accepted (FlightIsScored -1) has been flown.
                    f.FlightStatus = f.FlightIsScored == -1 ? "Flown" : "Ready";
                    f.FlightIsScored = 0;
                    mainForm.flightTableAdapter.Update(f);
                }
            }
            else
            {
                // A new preview replaces the previous one.
                foreach (ESLScoreDB.RoundRow r in mainForm.roundTableAdapter.GetData().Where(r => r.RoundStatus == "Preview").ToList())
                {
                    mainForm.flightTableAdapter.DeleteFlightByRound(r.RoundNumber);
                    mainForm.roundTableAdapter.DeleteRoundByRoundNumber(r.RoundNumber);
                }
                mainForm.roundTableAdapter.Insert(roundNumber, minutes, seconds, preview ? "Preview" : "Ready");
                foreach (InMemoryFlightGroup group in round.groupList)
                {
                    int winch = 1;
                    foreach (InMemoryPilot pilot in group.pilots)
                        mainForm.flightTableAdapter.InsertFlight(pilot.pilotID, roundNumber, group.groupCode, winch++, preview ? "Locked" : "Ready");
                }
            }

            mainForm.setCurrentContest(contest);
            mainForm.setCurrentRound(roundNumber);
            if (fromPreview)
            {
                foreach (InMemoryFlightGroup group in round.groupList)
                    mainForm.scoreRoundIfPossible(group.groupCode, roundNumber);
            }
            // The round spinner's handler left the standings as of round 0: on Mono the main window's
            // controls are disabled while this dialog is open.
            mainForm.refreshPilotStandingsView(true);
            if (preview && printPreviewCheckBox.Checked)
            {
                new GroupAssignmentsByGroupForm(mainForm, GroupAssignmentReportData.GetAssignmentData(mainForm, roundNumber, false, true, 0), true).Show(mainForm);
            }
            contest.AutomaticPushToRemoteContest(mainForm);
            Status.Show("Message", (preview ? "Preview of round " : "Round ") + roundNumber + " has been created");
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
