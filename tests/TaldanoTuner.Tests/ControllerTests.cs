/*
 * Runs the GUI's controller jobs end to end over a serial port: table writes and reads, write-all
 * and read-all, settings, reset, travel zeroing and calibration, the port test window, data-log
 * configuration and recording. Each test opens a GUI, edits data, then presses buttons or calls
 * menu handlers. Handlers passed to Dialogs answer the dialogs that follow. Dialogs.Seen collects
 * the messages shown, so an empty Seen means a job ended without any message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PelveFen;
using Xunit;

/// <summary>
/// The jobs that talk to the controller, here the stand-in on /dev/ttyUSB0 that tests/run starts.
/// </summary>
public class ControllerTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one. It clears the
    /// collected messages and points the serial settings at the port's index in the list, failing
    /// at once when that port is absent.
    /// </summary>
    public ControllerTests()
    {
        Dialogs.Seen.Clear();
        int port = Array.IndexOf(SerialComm.GetPortNames(), "/dev/ttyUSB0");
        Assert.True(port >= 0, "the stand-in controller is not running");
        SerialComm.SettingsFromIndex(port, 7);
    }

    /// <summary>
    /// Handler for jobs that first ask for confirmation and then report: it tries the Yes button
    /// first, then OK.
    /// </summary>
    static bool YesThenOK(Form form)
    {
        return Dialogs.Message(form, "Yes") || Dialogs.Message(form, "OK");
    }

    /// <summary>
    /// Presses the named button through the named handler and lets Dialogs.Serial deal with the
    /// serial dialogs the press opens.
    /// </summary>
    static void Press(Control owner, string handler, string button)
    {
        Dialogs.Press(owner, handler, button, Dialogs.Serial);
    }

    [Fact]
    public void GForceWriteThenReadBringsTheSameValuesBack()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            GForceData data = gui.gforceTab.data[GUI.EditIndex];
            data.Values[3, 7] = new byte[] { 10, 20, 30, 40 };
            data.Values[10, 10] = new byte[] { 200, 1, 2, 3 };
            data.Values.MixingPercent = 750;
            data.Values.RateTrigger = 9;
            // The save text covers the whole table, so comparing it after the read checks every
            // cell and setting at once.
            string written = data.ToStringSaveData();
            Press(gui.gforceTab, "click", "Write");
            // A fresh object replaces the data, so any value seen after Read must have come from
            // the controller.
            gui.gforceTab.data[GUI.EditIndex] = new GForceData();
            Press(gui.gforceTab, "click", "Read");
            Assert.Empty(Dialogs.Seen);
            Assert.Equal(written, gui.gforceTab.data[GUI.EditIndex].ToStringSaveData());
        }
    }

    [Fact]
    public void CalibrationWriteThenReadOfAllFourCornersAndOfOne()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            CalTabPage tab = gui.calTab;
            for (int corner = 0; corner < 4; corner++)
            {
                for (int cell = 0; cell < 33; cell++)
                {
                    // Each value differs by corner and cell, from 0 up to 400 × 3 + 7 × 32 = 1424,
                    // so a swapped row or shifted cell would change the save text.
                    tab.data[GUI.EditIndex].Values[corner, cell] = (ushort)(400 * corner + 7 * cell);
                }
            }
            string all = tab.data[GUI.EditIndex].ToStringSaveData();
            Press(tab, "click", "Write");
            tab.data[GUI.EditIndex] = new CalData(GUI.EditIndex);
            Press(tab, "click", "Read");
            Assert.Equal(all, tab.data[GUI.EditIndex].ToStringSaveData());

            foreach (string panel in new[] { "writePanel", "readPanel" })
            {
                // Selecting Right-Front in both the write and the read panel narrows the next
                // transfer to one corner.
                Dialogs.Get<CalReadWriteGroup>(tab, panel).Controls.OfType<RadioButton>().Single(radio => radio.Text == "Right-Front").Checked = true;
            }
            tab.data[GUI.EditIndex].Values[1, 10] = 1234;
            tab.data[GUI.EditIndex].Values[2, 10] = 999;
            Press(tab, "click", "Write");
            tab.data[GUI.EditIndex] = new CalData(GUI.EditIndex);
            Press(tab, "click", "Read");
            Assert.Equal(1234, tab.data[GUI.EditIndex].Values[1, 10]);
            // Only row 1's 1234 comes back, and row 2 is expected as 0 from the fresh CalData. So
            // Right-Front is row 1, and the other rows are left out of the transfer.
            Assert.Equal(0, tab.data[GUI.EditIndex].Values[2, 10]);
            Assert.Empty(Dialogs.Seen);
        }
    }

    [Fact]
    public void WriteAllThenReadAllBringsEveryTableOfTheThreeSetsBack()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            for (int set = 0; set < 3; set++)
            {
                // Each set changes a different cell of every table type, so data landing in
                // another set's place would show as a mismatch.
                gui.gforceTab.data[set].Values[set, 10 - set] = new byte[] { 11, 22, 33, (byte)(44 + set) };
                gui.brakeTab.data[set].Values[9, set] = (byte)(150 + set);
                gui.calTab.data[set].Values[3, 30 + set] = (ushort)(1800 + set);
                gui.velTab.data[set].Values[2, 5] = (ushort)(1500 + set);
                gui.velTab.travelGroup.data[set].Values[3, 0] = (ushort)(20000 + set);
            }
            string[] written = FileTests.Tables(gui).Take(24).ToArray();
            Dialogs.Run(() => gui.writeAllMenuClick(null, null), Dialogs.Serial);
            // New resets the tables, and the NotEqual check confirms the first 24 tables really
            // changed before Read All has to restore them.
            Dialogs.Run(() => gui.newMenuClick(null, null), Dialogs.Serial);
            Assert.NotEqual(written, FileTests.Tables(gui).Take(24));
            Dialogs.Run(() => gui.readAllMenuClick(null, null), Dialogs.Serial);
            Assert.Equal(written, FileTests.Tables(gui).Take(24));
            // The grid indexer takes the column first, so this is the cell for Values[3, 30 +
            // EditIndex]. Its back colour must not have a red component of 255 after Read All.
            Assert.NotEqual(255, Dialogs.Get<DataGridView>(gui.calTab, "grid")[30 + GUI.EditIndex, 3].Style.BackColor.R);
            Assert.Empty(Dialogs.Seen);
        }
    }

    [Fact]
    public void SettingsWriteAndReadCarryTheEditedSetAndReadGOut()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            SettingsTabPage settings = Dialogs.Get<SettingsTabPage>(gui, "setTab");
            // Writes the G-out values 100 to 500 first, so the later Read from Controller must
            // bring them into gOutGroup.
            Dialogs.Run(() => new WritingDialog(new GOut(100, 200, 300, 400, 500)).ShowDialog(), Dialogs.Serial);
            gui.speedTab.data[GUI.EditIndex].Values[3, 1] = 99;
            gui.steerTab.data[GUI.EditIndex].Values[7, 2] = 88;
            gui.gforceTab.data[GUI.EditIndex].Values[0, 5] = new byte[] { 1, 2, 3, 4 };
            string[] written = FileTests.Tables(gui).Take(8).ToArray();
            Press(settings, "buttonClick", "Write to Controller");
            // Steer is left as it is, while speed and G-force are cleared so their values can only
            // return through the read.
            gui.speedTab.data[GUI.EditIndex] = new SpeedData();
            gui.gforceTab.data[GUI.EditIndex] = new GForceData();
            Press(settings, "buttonClick", "Read from Controller");
            Assert.Equal(written, FileTests.Tables(gui).Take(8));
            Assert.Equal("100 200 300 400 500", settings.gOutGroup.getDataAsString());
            Assert.Empty(Dialogs.Seen);
        }
    }

    [Fact]
    public void SerialSettingsWithTheSavedPortGoneCloseOnOK()
    {
        // The private static serialPort field is reached by reflection and given a name that no
        // port has.
        SerialPort port = (SerialPort)typeof(SerialComm).GetField("serialPort", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        port.PortName = "/dev/ttyGONE";
        using (SerialSettingsDialog dialog = new SerialSettingsDialog())
        {
            Dialogs.Call(dialog, "okClick", null, EventArgs.Empty);
        }
        Assert.Equal("/dev/ttyGONE", port.PortName);
    }

    [Fact]
    public void ResetBoardTellsTheBoardIsReset()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            Dialogs.Run(() => gui.resetBoardMenuClick(null, null), YesThenOK);
            // Entries read as the title, a colon and the message text, and exactly one is expected
            // here.
            Assert.Equal(new[] { "Reset: Board is reset." }, Dialogs.Seen);
        }
    }

    [Fact]
    public void ZeroTravelAsksAndReportsTheZeroPoints()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            Dialogs.Run(() => gui.zeroTravelMenuClick(null, null), YesThenOK);
            // The first entry is the question answered with Yes, and the second is the success
            // report naming the zeroed points.
            Assert.Equal(2, Dialogs.Seen.Count);
            Assert.StartsWith("Center Travel: Zero the travel sensors", Dialogs.Seen[0]);
            Assert.StartsWith("Success: Travel zeroed at Left-Front ", Dialogs.Seen[1]);
        }
    }

    [Fact]
    public void TravelCalibrationRunsItsThreeStepsAndTotalTravelIsSet()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            SettingsTabPage settings = Dialogs.Get<SettingsTabPage>(gui, "setTab");
            TravelCalGroup calibrate = Dialogs.Get<TravelCalGroup>(settings, "groupTravelCal");
            Dialogs.Press(calibrate, "buttonClick", "Calibrate", YesThenOK);
            // Six messages are expected across the three steps, and only the second, fifth and
            // sixth are checked.
            Assert.Equal(6, Dialogs.Seen.Count);
            Assert.StartsWith("Success: Left-Front droop recorded at ", Dialogs.Seen[1]);
            Assert.StartsWith("Calibrate Height: Step 3 of 3", Dialogs.Seen[4]);
            Assert.Equal("Success: Left-Front calibration stored.", Dialogs.Seen[5]);

            Dialogs.Seen.Clear();
            TravelTotalGroup total = Dialogs.Get<TravelTotalGroup>(settings, "groupTravelTotal");
            // The report must show 2.5 with three decimals, as 2.500.
            Dialogs.Get<NumericUpDown>(total, "numTravel").Value = 2.5m;
            Dialogs.Press(total, "buttonClick", "Set", YesThenOK);
            Assert.Equal("Success: Left-Front total travel set to 2.500.", Dialogs.Seen.Last());
        }
    }

    [Fact]
    public void CodesAndConfigurationShowsTheReplyToACommand()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            string shown = null;
            int step = 0;
            // The handler is written as a step counter so the form can be offered to it again and
            // again. Each call acts only once the form has reached the next state, and it returns
            // true when done.
            Dialogs.Run(() => gui.testPortMenuClick(null, null), form =>
            {
                if (!(form is TestSerial))
                {
                    return false;
                }
                TextBox read = Dialogs.Get<TextBox>(form, "readTextBox"), write = Dialogs.Get<TextBox>(form, "writeTextBox");
                if (step == 0)
                {
                    Dialogs.Click(Dialogs.Button(form, "Start"));
                    step++;
                }
                else if (step == 1 && write.Enabled && Dialogs.Get<GroupBox>(form, "writeGroup").Enabled)
                {
                    // V is sent only after Start, once both the write box and its group are
                    // enabled.
                    write.Text = "V";
                    Dialogs.Click(Dialogs.Button(form, "Send"));
                    step++;
                }
                else if (step == 2 && read.Text.Contains(">"))
                {
                    // The read box is kept once it holds a >, which the test treats as the end of
                    // the reply, and the window is then stopped and closed.
                    shown = read.Text;
                    Dialogs.Click(Dialogs.Button(form, "Stop"));
                    Dialogs.Click(Dialogs.Button(form, "OK"));
                    return true;
                }
                return false;
            });
            Assert.Contains("TALDANO ", shown);
        }
    }

    [Fact]
    public void ConfigureDataLogShowsTheChannelsInTheirGroupsAndSetIsReloaded()
    {
        using (GUI gui = new GUI())
        {
            gui.Show();
            int step = 0;
            bool written = false;
            List<string> groups = null, selected = null, reloaded = null;
            Dialogs.Run(() => gui.switchInputMenuClick(null, null), form =>
            {
                // The Set press writes through a WritingDialog, so it is flagged and handed to
                // Dialogs.Serial so that step 1 can wait for it.
                if (form is WritingDialog)
                {
                    written = true;
                    return Dialogs.Serial(form);
                }
                if (!(form is SwitchSelectDialog) || !Dialogs.Button(form, "Set").Enabled)
                {
                    return false;
                }
                TreeNode all = form.Controls.OfType<TreeView>().Single().Nodes[0];
                // Leaves are the root's grandchildren, the channels under their group nodes. The
                // query is lazy, so each use reads the current check marks.
                IEnumerable<TreeNode> leaves = all.Nodes.Cast<TreeNode>().SelectMany(group => group.Nodes.Cast<TreeNode>());
                if (step == 0)
                {
                    groups = all.Nodes.Cast<TreeNode>().Select(group => group.Text).ToList();
                    TreeNode throttle = leaves.Single(leaf => leaf.Text == "Throttle");
                    throttle.Checked = !throttle.Checked;
                    selected = leaves.Where(leaf => leaf.Checked).Select(leaf => leaf.Text).ToList();
                    Dialogs.Click(Dialogs.Button(form, "Set"));
                    step++;
                }
                else if (step == 1 && written && !Application.OpenForms.OfType<WritingDialog>().Any())
                {
                    // Reload is called only after the write has happened and no WritingDialog is
                    // still open, so it reads back what Set stored.
                    Dialogs.Call(form, "buttonClick", Dialogs.Button(form, "Reload"), EventArgs.Empty);
                    step++;
                }
                else if (step == 2)
                {
                    reloaded = leaves.Where(leaf => leaf.Checked).Select(leaf => leaf.Text).ToList();
                    form.Close();
                    return true;
                }
                return false;
            });
            Assert.Equal(new[] { "Vehicle", "Chassis", "Travel", "Dampers", "Other" }, groups);
            Assert.Equal(selected, reloaded);
            Assert.Empty(Dialogs.Seen);
        }
    }

    [Fact]
    public void RecordDataLogRecordsStopsSavesAndOpensTheRecording()
    {
        string path = Path.Combine(Path.GetTempPath(), "tuner-" + Guid.NewGuid().ToString("N"), "log.pmed");
        using (GUI gui = new GUI())
        {
            gui.Show();
            // The record menu opens the playback dialog without blocking, so the dialog is fetched
            // from the open forms.
            gui.recordMenuClick(null, null);
            VisPlaybackDialog dialog = Application.OpenForms.OfType<VisPlaybackDialog>().Single();
            MediaPanel media = Dialogs.Get<MediaPanel>(dialog, "mediaPanel");
            Button save = Dialogs.Get<Button>(dialog, "saveButton"), open = Dialogs.Get<Button>(dialog, "openButton");
            // Recording is started by HitRec together with the rec button's handler, then left
            // running until at least ten timestamps exist.
            media.HitRec();
            Dialogs.Call(dialog, "buttonClick", media.Controls.Find("rec", false).Single(), EventArgs.Empty);
            Dialogs.WaitFor(() => Dialogs.Get<List<TimeSpan>>(dialog, "_timestamp").Count >= 10);
            Dialogs.Call(dialog, "buttonClick", media.Controls.Find("stop", false).Single(), EventArgs.Empty);
            Dialogs.WaitFor(() => save.Enabled);
            // The frame count is taken after stop, once Save is enabled, and every graph opened
            // from the saved file must hold exactly that many values.
            int frames = Dialogs.Get<List<TimeSpan>>(dialog, "_timestamp").Count;
            Dialogs.Run(() => Dialogs.Call(dialog, "buttonClick", save, EventArgs.Empty), form => Dialogs.File(form, path));
            Assert.True(File.Exists(path));
            Dialogs.Run(() => Dialogs.Call(dialog, "buttonClick", open, EventArgs.Empty), form => Dialogs.File(form, path));
            Dialogs.WaitFor(() => open.Enabled);
            GraphData[] graphs = Dialogs.Get<GraphData[]>(dialog, "graphData");
            Assert.NotEmpty(graphs);
            Assert.All(graphs, graph => Assert.Equal(frames, graph.StoredValues.Count));
            for (int i = 0; i < 10; i++)
            {
                // Ten wheel events with a delta of -120, one notch downward each, followed by a
                // narrow width, scroll and resize the loaded recording.
                Dialogs.Call(dialog, "panelScroll", null, new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120));
            }
            dialog.Width = 150;

            // Stopped before a frame is recorded.
            media.HitRec();
            Dialogs.Call(dialog, "buttonClick", media.Controls.Find("rec", false).Single(), EventArgs.Empty);
            Dialogs.Call(dialog, "buttonClick", media.Controls.Find("stop", false).Single(), EventArgs.Empty);
            // Waits until Save is enabled and the serial port is closed again. The graphs must
            // still hold values after that.
            Dialogs.WaitFor(() => save.Enabled && !SerialComm.IsOpen());
            Assert.All(Dialogs.Get<GraphData[]>(dialog, "graphData"), graph => Assert.NotEmpty(graph.StoredValues));
            dialog.Close();
        }
    }
}
