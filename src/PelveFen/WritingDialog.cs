/*
 * Shows a dialog that writes configuration values to a serial device and checks each one by
 * reading it back. The constructors turn the value objects into four parallel lists: set commands,
 * their expected replies, get commands, and their expected readbacks. Each list starts with a
 * select command "O" plus a device number, paired with a reply made from that device's offset.
 * Clicking Begin loads the serial settings, opens the session and starts a BackgroundWorker that
 * walks the lists, giving each entry up to five attempts. Progress comes back to the UI through
 * ReportProgress, and Abort asks for cancellation. The completion handler stops the serial session
 * and clears the writing flag, which blocks closing until then.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelveFen
{
    /// <summary>
    /// Each instance runs one write job. A constructor fixes what is sent, and the dialog then goes
    /// once through Begin, the worker and completion before it is closed and disposed.
    /// </summary>
    public class WritingDialog : Form
    {
        /// <summary>
        /// Four parallel lists that doWork indexes together with commandIndex. For entry k,
        /// sendArray[k] is sent and its reply must contain receiveArray[k]; then sendCheckArray[k]
        /// is sent and its reply must contain receiveCheckArray[k]. All four must have the same
        /// length and order, because a shorter list fails when doWork indexes past its end.
        /// </summary>
        private String[] sendArray, receiveArray,
                            sendCheckArray,receiveCheckArray;
        /// <summary>
        /// Set just before the worker starts and cleared at the end of runWorkerCompleted.
        /// formClosing refuses to close the dialog while it is true.
        /// </summary>
        private Boolean writing;
        /// <summary>
        /// Index of the entry being written. The worker thread advances it, and progressChanged
        /// reads it on the UI thread to fill the labels.
        /// </summary>
        private Int32 commandIndex;
        /// <summary>
        /// Nothing in this class assigns it, so it stays null and Dispose only passes the call on
        /// to the base class.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Holds a percentage from 0 to 100, taken straight from the value given to ReportProgress.
        /// </summary>
        private System.Windows.Forms.ProgressBar writeProgress;
        private System.Windows.Forms.GroupBox progressGroup;
        /// <summary>
        /// Enabled only while a run can be cancelled. A click goes to buttonClicked, which calls
        /// CancelAsync on the worker.
        /// </summary>
        private System.Windows.Forms.Button abortButton;
        /// <summary>
        /// Its text is "Begin" until the first click and "Close" after that. buttonClicked picks
        /// the action by this text, so changing either label string changes what the button does.
        /// </summary>
        private System.Windows.Forms.Button doneButton;
        /// <summary>
        /// Shows "Ready", then the command being sent, then "Finished" or "Aborted".
        /// </summary>
        private System.Windows.Forms.Label sendingLabel;
        /// <summary>
        /// Empty until beginWrite sets the first "Completed 0 of N" text.
        /// </summary>
        private System.Windows.Forms.Label countLabel;
        /// <summary>
        /// Runs doWork off the UI thread. InitializeComponent sets it to report progress and accept
        /// cancellation, and doWork and the Abort button depend on both settings.
        /// </summary>
        private System.ComponentModel.BackgroundWorker worker;

        #region Constructors
        //declaration of different possible constructors to identify
        //which file is being written to the device
        public WritingDialog(GForce[] valuesGForce, Brake[] valuesBrake, Accel[] valuesAccel,
                                Speed[] valuesSpeed, Steer[] valuesSteer, Cal[] valuesCal,
                                Vel[] valuesVel, Travel[] valuesTravel,GOut valuesGOut)
        {
            // The constructor only builds the lists; nothing is sent to the device until Begin is
            // clicked.
            InitializeComponent();

            // Read once here. It decides whether a GOut block is added to all four lists, so all
            // four get it or none do, and they stay aligned.
            Boolean gOutExists = VehicleChoiceManager.getInstance().getActiveVehicleHasGOut();

            // One block per device for i = 0, 1, 2, each starting with its select command. The
            // order of the calls inside is the order the device receives them, and the three loops
            // below must repeat it entry for entry.
            List<String> lstSend = new List<string>();

            for (int i = 0; i < 3; i++)
            {
                // Select command for device i + 1, giving "O1", "O2" and "O3".
                lstSend.Add("O" + (i + 1));
                // Cal, Vel and Travel each contribute four groups, numbered 0 to 3, while the
                // other types contribute one group each.
                lstSend.AddRange(valuesCal[i].sendSetArray(0));
                lstSend.AddRange(valuesCal[i].sendSetArray(1));
                lstSend.AddRange(valuesCal[i].sendSetArray(2));
                lstSend.AddRange(valuesCal[i].sendSetArray(3));

                lstSend.AddRange(valuesBrake[i].sendSetArray());
                lstSend.AddRange(valuesAccel[i].sendSetArray());
                lstSend.AddRange(valuesSpeed[i].sendSetArray());
                lstSend.AddRange(valuesSteer[i].sendSetArray());
                lstSend.AddRange(valuesGForce[i].sendSetArray());

                lstSend.AddRange(valuesVel[i].sendSetArray(0));
                lstSend.AddRange(valuesVel[i].sendSetArray(1));
                lstSend.AddRange(valuesVel[i].sendSetArray(2));
                lstSend.AddRange(valuesVel[i].sendSetArray(3));

                lstSend.AddRange(valuesTravel[i].sendSetArray(0));
                lstSend.AddRange(valuesTravel[i].sendSetArray(1));
                lstSend.AddRange(valuesTravel[i].sendSetArray(2));
                lstSend.AddRange(valuesTravel[i].sendSetArray(3));

            }

            if (gOutExists)
            {
                // GOut is selected as "O1" whichever device blocks came before it.
                lstSend.Add("O1");
                lstSend.AddRange(valuesGOut.sendSetArray());
            }

            // The set commands are now fixed. The following lists must produce the same number of
            // entries in the same positions.
            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            for (int i = 0; i < 3; i++)
            {
                // Expected reply to the select: the device index times 400, padded to four digits.
                // For i = 0, 1 and 2 this gives "0000", "0400" and "0800", paired with "O1", "O2"
                // and "O3".
                lstReceive.Add((400 * i).ToString("D4"));
                lstReceive.AddRange(valuesCal[i].receiveSetArray(0));
                lstReceive.AddRange(valuesCal[i].receiveSetArray(1));
                lstReceive.AddRange(valuesCal[i].receiveSetArray(2));
                lstReceive.AddRange(valuesCal[i].receiveSetArray(3));

                // Same type order as the lstSend loop: Brake, Accel, Speed, Steer, GForce.
                lstReceive.AddRange(valuesBrake[i].receiveSetArray());
                lstReceive.AddRange(valuesAccel[i].receiveSetArray());
                lstReceive.AddRange(valuesSpeed[i].receiveSetArray());
                lstReceive.AddRange(valuesSteer[i].receiveSetArray());
                lstReceive.AddRange(valuesGForce[i].receiveSetArray());

                lstReceive.AddRange(valuesVel[i].receiveSetArray(0));
                lstReceive.AddRange(valuesVel[i].receiveSetArray(1));
                lstReceive.AddRange(valuesVel[i].receiveSetArray(2));
                lstReceive.AddRange(valuesVel[i].receiveSetArray(3));

                lstReceive.AddRange(valuesTravel[i].receiveSetArray(0));
                lstReceive.AddRange(valuesTravel[i].receiveSetArray(1));
                lstReceive.AddRange(valuesTravel[i].receiveSetArray(2));
                lstReceive.AddRange(valuesTravel[i].receiveSetArray(3));

            }

            if (gOutExists)
            {
                // The reply to the "O1" select is its base offset, "0000", as in the groups above.
                // This must stay in step with the "O1" entry in lstSend.
                lstReceive.Add("0000");
                lstReceive.AddRange(valuesGOut.receiveSetArray());
            }

            receiveArray = lstReceive.ToArray();


            // Same order as lstSend, but with the get commands used to read each value back after
            // it has been written.
            List<String> lstSendCheck = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                // The select is repeated here because doWork sends sendCheckArray[k] right after
                // sendArray[k], so entry 0 of each pair selects the device.
                lstSendCheck.Add("O" + (i + 1));
                lstSendCheck.AddRange(valuesCal[i].sendGetArray(0));
                lstSendCheck.AddRange(valuesCal[i].sendGetArray(1));
                lstSendCheck.AddRange(valuesCal[i].sendGetArray(2));
                lstSendCheck.AddRange(valuesCal[i].sendGetArray(3));

                lstSendCheck.AddRange(valuesBrake[i].sendGetArray());
                lstSendCheck.AddRange(valuesAccel[i].sendGetArray());
                lstSendCheck.AddRange(valuesSpeed[i].sendGetArray());
                lstSendCheck.AddRange(valuesSteer[i].sendGetArray());
                lstSendCheck.AddRange(valuesGForce[i].sendGetArray());

                lstSendCheck.AddRange(valuesVel[i].sendGetArray(0));
                lstSendCheck.AddRange(valuesVel[i].sendGetArray(1));
                lstSendCheck.AddRange(valuesVel[i].sendGetArray(2));
                lstSendCheck.AddRange(valuesVel[i].sendGetArray(3));

                lstSendCheck.AddRange(valuesTravel[i].sendGetArray(0));
                lstSendCheck.AddRange(valuesTravel[i].sendGetArray(1));
                lstSendCheck.AddRange(valuesTravel[i].sendGetArray(2));
                lstSendCheck.AddRange(valuesTravel[i].sendGetArray(3));

            }

            if (gOutExists)
            {
                lstSendCheck.Add("O1");
                lstSendCheck.AddRange(valuesGOut.sendGetArray());
            }

            sendCheckArray = lstSendCheck.ToArray();

            // Expected readback replies. Entry k must pair with entry k of lstSendCheck.
            List<String> lstReceiveCheck = new List<string>();
            for (int i = 0; i < 3; i++)
            {
                // The same offset reply as in lstReceive, because the select command is the same.
                lstReceiveCheck.Add((400 * i).ToString("D4"));
                lstReceiveCheck.AddRange(valuesCal[i].receiveGetArray(0));
                lstReceiveCheck.AddRange(valuesCal[i].receiveGetArray(1));
                lstReceiveCheck.AddRange(valuesCal[i].receiveGetArray(2));
                lstReceiveCheck.AddRange(valuesCal[i].receiveGetArray(3));

                lstReceiveCheck.AddRange(valuesBrake[i].receiveGetArray());
                lstReceiveCheck.AddRange(valuesAccel[i].receiveGetArray());
                lstReceiveCheck.AddRange(valuesSpeed[i].receiveGetArray());
                lstReceiveCheck.AddRange(valuesSteer[i].receiveGetArray());
                lstReceiveCheck.AddRange(valuesGForce[i].receiveGetArray());

                lstReceiveCheck.AddRange(valuesVel[i].receiveGetArray(0));
                lstReceiveCheck.AddRange(valuesVel[i].receiveGetArray(1));
                lstReceiveCheck.AddRange(valuesVel[i].receiveGetArray(2));
                lstReceiveCheck.AddRange(valuesVel[i].receiveGetArray(3));

                lstReceiveCheck.AddRange(valuesTravel[i].receiveGetArray(0));
                lstReceiveCheck.AddRange(valuesTravel[i].receiveGetArray(1));
                lstReceiveCheck.AddRange(valuesTravel[i].receiveGetArray(2));
                lstReceiveCheck.AddRange(valuesTravel[i].receiveGetArray(3));

            }

            if (gOutExists)
            {
                lstReceiveCheck.Add("0000");
                lstReceiveCheck.AddRange(valuesGOut.receiveGetArray());
            }

            // All four lists have now been built from the same sequence of value groups.
            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// The same sequence as the array constructor, but for the one device chosen by
        /// GUI.DeviceIndex. That value is read while the lists are built, so changing it later does
        /// not affect this dialog.
        /// </summary>
        public WritingDialog(GForce valuesGForce, Brake valuesBrake, Accel valuesAccel,
                                Speed valuesSpeed, Steer valuesSteer, Cal valuesCal,
                                Vel valuesVel, Travel valuesTravel,GOut valuesGOut)
        {
            // Every constructor starts by building the controls and wiring the handlers.
            InitializeComponent();

            // Decides whether all four lists end with the GOut block.
            Boolean gOutExists = VehicleChoiceManager.getInstance().getActiveVehicleHasGOut();

            List<String> lstSend = new List<string>();

            // The select command and its reply both come from DeviceIndex, and they must match the
            // ones in the other three lists below.
            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            // Cal groups 0 to 3 come first, then the single-group types, then Vel and Travel
            // groups 0 to 3, as in the array constructor.
            lstSend.AddRange(valuesCal.sendSetArray(0));
            lstSend.AddRange(valuesCal.sendSetArray(1));
            lstSend.AddRange(valuesCal.sendSetArray(2));
            lstSend.AddRange(valuesCal.sendSetArray(3));

            lstSend.AddRange(valuesBrake.sendSetArray());
            lstSend.AddRange(valuesAccel.sendSetArray());
            lstSend.AddRange(valuesSpeed.sendSetArray());
            lstSend.AddRange(valuesSteer.sendSetArray());
            lstSend.AddRange(valuesGForce.sendSetArray());

            lstSend.AddRange(valuesVel.sendSetArray(0));
            lstSend.AddRange(valuesVel.sendSetArray(1));
            lstSend.AddRange(valuesVel.sendSetArray(2));
            lstSend.AddRange(valuesVel.sendSetArray(3));

            lstSend.AddRange(valuesTravel.sendSetArray(0));
            lstSend.AddRange(valuesTravel.sendSetArray(1));
            lstSend.AddRange(valuesTravel.sendSetArray(2));
            lstSend.AddRange(valuesTravel.sendSetArray(3));

            // GOut still uses "O1" even when DeviceIndex picks another device. For example,
            // DeviceIndex 2 sends "O3", the device values, then "O1" and the GOut values.
            if (gOutExists)
            {
                lstSend.Add("O1");
                lstSend.AddRange(valuesGOut.sendSetArray());
            }

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            // With DeviceIndex 1 this adds "0400", the reply paired with "O2" in lstSend.
            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(valuesCal.receiveSetArray(0));
            lstReceive.AddRange(valuesCal.receiveSetArray(1));
            lstReceive.AddRange(valuesCal.receiveSetArray(2));
            lstReceive.AddRange(valuesCal.receiveSetArray(3));

            lstReceive.AddRange(valuesBrake.receiveSetArray());
            lstReceive.AddRange(valuesAccel.receiveSetArray());
            lstReceive.AddRange(valuesSpeed.receiveSetArray());
            lstReceive.AddRange(valuesSteer.receiveSetArray());
            lstReceive.AddRange(valuesGForce.receiveSetArray());

            lstReceive.AddRange(valuesVel.receiveSetArray(0));
            lstReceive.AddRange(valuesVel.receiveSetArray(1));
            lstReceive.AddRange(valuesVel.receiveSetArray(2));
            lstReceive.AddRange(valuesVel.receiveSetArray(3));

            lstReceive.AddRange(valuesTravel.receiveSetArray(0));
            lstReceive.AddRange(valuesTravel.receiveSetArray(1));
            lstReceive.AddRange(valuesTravel.receiveSetArray(2));
            lstReceive.AddRange(valuesTravel.receiveSetArray(3));

            if (gOutExists)
            {
                // The fixed reply for the fixed "O1" select of GOut.
                lstReceive.Add("0000");
                lstReceive.AddRange(valuesGOut.receiveSetArray());
            }

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();
            // Must use the same DeviceIndex expression as lstSend, so the readback goes to the
            // device that was just written.
            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(valuesCal.sendGetArray(0));
            lstSendCheck.AddRange(valuesCal.sendGetArray(1));
            lstSendCheck.AddRange(valuesCal.sendGetArray(2));
            lstSendCheck.AddRange(valuesCal.sendGetArray(3));

            lstSendCheck.AddRange(valuesBrake.sendGetArray());
            lstSendCheck.AddRange(valuesAccel.sendGetArray());
            lstSendCheck.AddRange(valuesSpeed.sendGetArray());
            lstSendCheck.AddRange(valuesSteer.sendGetArray());
            lstSendCheck.AddRange(valuesGForce.sendGetArray());

            lstSendCheck.AddRange(valuesVel.sendGetArray(0));
            lstSendCheck.AddRange(valuesVel.sendGetArray(1));
            lstSendCheck.AddRange(valuesVel.sendGetArray(2));
            lstSendCheck.AddRange(valuesVel.sendGetArray(3));

            lstSendCheck.AddRange(valuesTravel.sendGetArray(0));
            lstSendCheck.AddRange(valuesTravel.sendGetArray(1));
            lstSendCheck.AddRange(valuesTravel.sendGetArray(2));
            lstSendCheck.AddRange(valuesTravel.sendGetArray(3));

            if (gOutExists)
            {
                lstSendCheck.Add("O1");
                lstSendCheck.AddRange(valuesGOut.sendGetArray());
            }

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            // Pairs with the select entry of lstSendCheck, in the same way as in lstReceive.
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(valuesCal.receiveGetArray(0));
            lstReceiveCheck.AddRange(valuesCal.receiveGetArray(1));
            lstReceiveCheck.AddRange(valuesCal.receiveGetArray(2));
            lstReceiveCheck.AddRange(valuesCal.receiveGetArray(3));

            lstReceiveCheck.AddRange(valuesBrake.receiveGetArray());
            lstReceiveCheck.AddRange(valuesAccel.receiveGetArray());
            lstReceiveCheck.AddRange(valuesSpeed.receiveGetArray());
            lstReceiveCheck.AddRange(valuesSteer.receiveGetArray());
            lstReceiveCheck.AddRange(valuesGForce.receiveGetArray());

            lstReceiveCheck.AddRange(valuesVel.receiveGetArray(0));
            lstReceiveCheck.AddRange(valuesVel.receiveGetArray(1));
            lstReceiveCheck.AddRange(valuesVel.receiveGetArray(2));
            lstReceiveCheck.AddRange(valuesVel.receiveGetArray(3));

            lstReceiveCheck.AddRange(valuesTravel.receiveGetArray(0));
            lstReceiveCheck.AddRange(valuesTravel.receiveGetArray(1));
            lstReceiveCheck.AddRange(valuesTravel.receiveGetArray(2));
            lstReceiveCheck.AddRange(valuesTravel.receiveGetArray(3));

            if (gOutExists)
            {
                lstReceiveCheck.Add("0000");
                lstReceiveCheck.AddRange(valuesGOut.receiveGetArray());
            }

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes all four Cal groups, 0 to 3, for the current device, without a GOut block.
        /// </summary>
        public WritingDialog(Cal values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            // Each list has one select entry followed by the group entries, so entry 0 of each
            // list is the select and its offset reply.
            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray(0));
            lstSend.AddRange(values.sendSetArray(1));
            lstSend.AddRange(values.sendSetArray(2));
            lstSend.AddRange(values.sendSetArray(3));

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray(0));
            lstReceive.AddRange(values.receiveSetArray(1));
            lstReceive.AddRange(values.receiveSetArray(2));
            lstReceive.AddRange(values.receiveSetArray(3));

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray(0));
            lstSendCheck.AddRange(values.sendGetArray(1));
            lstSendCheck.AddRange(values.sendGetArray(2));
            lstSendCheck.AddRange(values.sendGetArray(3));

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray(0));
            lstReceiveCheck.AddRange(values.receiveGetArray(1));
            lstReceiveCheck.AddRange(values.receiveGetArray(2));
            lstReceiveCheck.AddRange(values.receiveGetArray(3));

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes all four Vel groups, 0 to 3, for the current device, with the same select pairing
        /// as the Cal constructor.
        /// </summary>
        public WritingDialog(Vel values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray(0));
            lstSend.AddRange(values.sendSetArray(1));
            lstSend.AddRange(values.sendSetArray(2));
            lstSend.AddRange(values.sendSetArray(3));

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray(0));
            lstReceive.AddRange(values.receiveSetArray(1));
            lstReceive.AddRange(values.receiveSetArray(2));
            lstReceive.AddRange(values.receiveSetArray(3));

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray(0));
            lstSendCheck.AddRange(values.sendGetArray(1));
            lstSendCheck.AddRange(values.sendGetArray(2));
            lstSendCheck.AddRange(values.sendGetArray(3));

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray(0));
            lstReceiveCheck.AddRange(values.receiveGetArray(1));
            lstReceiveCheck.AddRange(values.receiveGetArray(2));
            lstReceiveCheck.AddRange(values.receiveGetArray(3));

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes all four Travel groups, 0 to 3, for the current device.
        /// </summary>
        public WritingDialog(Travel values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray(0));
            lstSend.AddRange(values.sendSetArray(1));
            lstSend.AddRange(values.sendSetArray(2));
            lstSend.AddRange(values.sendSetArray(3));

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray(0));
            lstReceive.AddRange(values.receiveSetArray(1));
            lstReceive.AddRange(values.receiveSetArray(2));
            lstReceive.AddRange(values.receiveSetArray(3));

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray(0));
            lstSendCheck.AddRange(values.sendGetArray(1));
            lstSendCheck.AddRange(values.sendGetArray(2));
            lstSendCheck.AddRange(values.sendGetArray(3));

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray(0));
            lstReceiveCheck.AddRange(values.receiveGetArray(1));
            lstReceiveCheck.AddRange(values.receiveGetArray(2));
            lstReceiveCheck.AddRange(values.receiveGetArray(3));

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes only the one Cal group chosen by index. The index goes unchanged to all four
        /// array methods, so each list holds the select entry plus that group's entries.
        /// </summary>
        public WritingDialog(Cal values, Int32 index)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            // The select still comes from GUI.DeviceIndex, not from index. index picks a group,
            // not a device.
            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray(index));

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray(index));

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray(index));

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray(index));

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes one Vel group, chosen by index, for the current device.
        /// </summary>
        public WritingDialog(Vel values, Int32 index)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray(index));

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray(index));

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray(index));

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray(index));

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes one Travel group, chosen by index, for the current device.
        /// </summary>
        public WritingDialog(Travel values, Int32 index)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray(index));

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray(index));

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray(index));

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray(index));

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Brake has a single group and needs no index. The lists hold the select entry and the
        /// Brake entries only.
        /// </summary>
        public WritingDialog(Brake values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray());

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray());

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray());

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray());

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes the single Accel group for the current device.
        /// </summary>
        public WritingDialog(Accel values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray());

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray());

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray());

            sendCheckArray = lstSendCheck.ToArray();

            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray());

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes the single Speed group for the current device.
        /// </summary>
        public WritingDialog(Speed values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray());

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray());

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray());

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray());

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes the single Steer group for the current device.
        /// </summary>
        public WritingDialog(Steer values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray());

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray());

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray());

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray());

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Writes the single GForce group for the current device.
        /// </summary>
        public WritingDialog(GForce values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O" + (GUI.DeviceIndex + 1));
            lstSend.AddRange(values.sendSetArray());

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceive.AddRange(values.receiveSetArray());

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O" + (GUI.DeviceIndex + 1));
            lstSendCheck.AddRange(values.sendGetArray());

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add((GUI.DeviceIndex * 400).ToString("D4"));
            lstReceiveCheck.AddRange(values.receiveGetArray());

            receiveCheckArray = lstReceiveCheck.ToArray();
        }

        /// <summary>
        /// Switch values ignore GUI.DeviceIndex and always go through "O1", with the reply "0000".
        /// </summary>
        public WritingDialog(Switch values)
        {
            InitializeComponent();

            List<String> lstSend = new List<string>();

            // Each list starts with the fixed select pair, so the first entry in doWork selects
            // "O1".
            lstSend.Add("O1");
            lstSend.AddRange(values.sendSetArray());

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add("0000");
            lstReceive.AddRange(values.receiveSetArray());

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O1");
            lstSendCheck.AddRange(values.sendGetArray());

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add("0000");
            lstReceiveCheck.AddRange(values.receiveGetArray());

            receiveCheckArray = lstReceiveCheck.ToArray();
        }
        /// <summary>
        /// GOut on its own also always uses "O1" and "0000", as the combined constructors do.
        /// </summary>
        public WritingDialog(GOut values)
        {
            // Builds the same four lists as the other single-group constructors, but with the
            // fixed select pair.
            InitializeComponent();

            List<String> lstSend = new List<string>();

            lstSend.Add("O1");
            lstSend.AddRange(values.sendSetArray());

            sendArray = lstSend.ToArray();

            List<String> lstReceive = new List<string>();

            lstReceive.Add("0000");
            lstReceive.AddRange(values.receiveSetArray());

            receiveArray = lstReceive.ToArray();


            List<String> lstSendCheck = new List<string>();

            lstSendCheck.Add("O1");
            lstSendCheck.AddRange(values.sendGetArray());

            sendCheckArray = lstSendCheck.ToArray();


            List<String> lstReceiveCheck = new List<string>();
            lstReceiveCheck.Add("0000");
            lstReceiveCheck.AddRange(values.receiveGetArray());

            receiveCheckArray = lstReceiveCheck.ToArray();
        }
        #endregion
        /// <summary>
        /// Called from the Begin click. If neither the settings file nor the defaults load, or the
        /// session does not start, it shows "Aborted" and leaves only Close enabled. The worker is
        /// then never started, writing stays false, and the dialog can be closed at once.
        /// </summary>
        private void beginWrite()
        {


            // Shows text such as "Completed 0 of 40" before the first progress report. Later
            // updates come from progressChanged, which adds a colon after "Completed".
            countLabel.Text = "Completed 0 of " + sendArray.Length;

            // The defaults are tried only when loading the settings from file fails.
            if(!SerialComm.SettingsFromFile())
                if(!SerialComm.SettingsDefault())
                {
                    abortButton.Enabled = false;
                    doneButton.Enabled = true;
                    sendingLabel.Text = "Aborted";
                    return;
                }

            // This opens the serial session that runWorkerCompleted later ends with StopReadWrite.
            if (SerialComm.StartReadWrite())
            {
                // Set before the worker starts and cleared in runWorkerCompleted, so closing is
                // blocked from Begin on.
                writing = true;
                // RunWorkerAsync throws if the worker is already busy. Begin can only be clicked
                // once, because the button is renamed Close before this runs.
                worker.RunWorkerAsync();
            }
            else
            {
                // The start failed, so writing stays false and the Close button works at once.
                abortButton.Enabled = false;
                doneButton.Enabled = true;
                sendingLabel.Text = "Aborted";
            }
        }

        /// <summary>
        /// While the worker runs, this blocks every close, including the window's own close box.
        /// The user has to Abort and wait for runWorkerCompleted first.
        /// </summary>
        private void formClosing(Object sender,FormClosingEventArgs e)
        {
            if (writing)
            {
                e.Cancel = true;
            }
        }

        private void formClosed(Object sender, FormClosedEventArgs e)
        {
            // Disposes the form once it has closed, so this instance cannot be shown again. A new
            // dialog is needed for each write.
            Dispose();
        }

        private void buttonClicked(Object sender, System.EventArgs e)
        {
            // Both buttons share this handler and are told apart by their current text, not by
            // reference.
            switch (((Button)sender).Text)
            {
                case "Begin":
                    // doneButton becomes Close here and stays disabled until runWorkerCompleted or
                    // a failed start enables it again.
                    doneButton.Enabled = false;
                    doneButton.Text = "Close";
                    abortButton.Enabled = true;
                    beginWrite();
                    break;

                case "Abort":
                    // This only sets CancellationPending. doWork records it after its next
                    // send-and-wait and stops once the current entry has finished its attempts.
                    worker.CancelAsync();
                    break;

                case "Close":
                    
                    // Only reachable once doneButton is enabled again, which happens after the run
                    // ends or fails to start.
                    Close();
                    break;
                default:
                    MessageBox.Show("Unknown button clicked.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    break;
            }
        }

        /// <summary>
        /// Runs on the worker thread. For each entry it makes up to five attempts: send the set
        /// command and wait for its reply, and only if that matched, send the get command and wait
        /// for its readback. An attempt counts only if both replies match, so a failed readback
        /// means the next attempt resends the set command as well.
        /// </summary>
        private void doWork(Object sender, DoWorkEventArgs e)
        {
            // Stops when every entry is done or when e.Cancel is set, either by an Abort seen
            // during an attempt or by an entry that failed all five attempts. commandIndex is a
            // field, not a local, so progressChanged can read it.
            for (commandIndex = 0; commandIndex < sendArray.Length && !e.Cancel; commandIndex++)
            {
                Boolean success = false;

                // The attempt loop checks only success and the attempt count, so a pending Abort
                // does not cut short the current entry's attempts.
                for (Int32 attempt = 0; attempt < 5 && !success; attempt++)
                {
                    SerialComm.WriteOutLine(sendArray[commandIndex],1);
                    // Replies are gathered by appending up to 10000 further reads until the text
                    // contains the expected string. A reply split across several reads still
                    // matches, and so does one with extra text around it, because the check uses
                    // Contains.
                    String read = SerialComm.ReadIn(1);
                    for (int i = 0; i < 10000 && !read.Contains(receiveArray[commandIndex]); i++)
                    {
                        read += SerialComm.ReadIn(1);
                    }
                    if (read.Contains(receiveArray[commandIndex]))
                    {
                        success = true;
                    }
                    else
                    {
                        success = false;
                    }
                    // An Abort is only recorded here. The outer loop checks e.Cancel after this
                    // entry ends.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;

                    }
                    if (success)
                    {
                        // Sent only after the set reply matched. The readback reply is gathered in
                        // the same way, starting from a fresh read.
                        SerialComm.WriteOutLine(sendCheckArray[commandIndex],1);
                        read = SerialComm.ReadIn(1);
                        for (int i = 0; i < 10000 && !read.Contains(receiveCheckArray[commandIndex]); i++)
                        {
                            read += SerialComm.ReadIn(1);
                        }
                        if (read.Contains(receiveCheckArray[commandIndex]))
                        {
                            success = true;
                        }
                        else
                        {
                            success = false;
                        }
                        // The Abort is checked again after the readback, so a request made during
                        // either wait is recorded.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;

                        }
                    }
                }

                if (!success)
                {
                    // After five failed attempts this message box blocks the worker until it is
                    // dismissed. The run then ends as cancelled and the remaining entries are
                    // skipped.
                    MessageBox.Show("The operation has timed out.\nPlease check your device or\nsettings and try again", "Timeout Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
                else
                {
                    // Percent done after entry k. With 40 entries, finishing k = 9 reports 100 *
                    // 10 / 40 = 25. Integer division rounds down, and the last entry always gives
                    // 100.
                    worker.ReportProgress(100 * (commandIndex + 1) / sendArray.Length);
                }
            }

            // Catches an Abort that arrives after the last check inside the loop, so
            // runWorkerCompleted still reports the run as cancelled.
            if (worker.CancellationPending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread, raised by each ReportProgress call in doWork.
        /// </summary>
        private void progressChanged(object sender, ProgressChangedEventArgs e)
        {
            writeProgress.Value = e.ProgressPercentage;
            // commandIndex is changed on the worker thread and may already equal sendArray.Length
            // when this runs, so it is checked before use as an index.
            if (commandIndex < sendArray.Length)
            {
                sendingLabel.Text = "Sending " + sendArray[commandIndex];
            }
            // The count is commandIndex as it reads now, which can differ from the entry that made
            // this report. For example, after entry 9 of 40 it may show 9 or 10 while the bar
            // shows 25.
            countLabel.Text = "Completed: " + commandIndex + " of " + sendArray.Length;
            Text = "Writing... " + e.ProgressPercentage + " %";
        }

        /// <summary>
        /// Runs on the UI thread after doWork ends, whether it finished, was cancelled or threw.
        /// </summary>
        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Only Close stays usable from here on, since Begin has already been used.
            doneButton.Enabled = true;
            abortButton.Enabled = false;
            // A serial call that failed in the worker stops the run as an abort does.
            if (e.Cancelled || e.Error != null)
            {
                sendingLabel.Text = "Aborted";
            }
            else
            {
                sendingLabel.Text = "Finished";
            }
            // Ends the serial session started in beginWrite before writing is cleared, so the
            // dialog can only be closed after the serial work has stopped.
            SerialComm.StopReadWrite();
            writing = false;
        }

        /// <summary>
        /// The usual designer dispose pattern. components is disposed only when disposing is true,
        /// and it stays null in this class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler: the form's two closing events, both buttons
        /// to buttonClicked, and the worker's three events. WorkerReportsProgress and
        /// WorkerSupportsCancellation must stay true, because ReportProgress and CancelAsync throw
        /// InvalidOperationException without them. doneButton starts as "Begin" and abortButton
        /// starts disabled, which buttonClicked and beginWrite rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.writeProgress = new System.Windows.Forms.ProgressBar();
            this.progressGroup = new System.Windows.Forms.GroupBox();
            this.countLabel = new System.Windows.Forms.Label();
            this.sendingLabel = new System.Windows.Forms.Label();
            this.abortButton = new System.Windows.Forms.Button();
            this.doneButton = new System.Windows.Forms.Button();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.progressGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // WritingDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 143);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.abortButton);
            this.Controls.Add(this.progressGroup);
            this.Text = "Writing...";
            this.progressGroup.ResumeLayout(false);
            this.progressGroup.PerformLayout();
            this.ResumeLayout(false);

            //Event Handlers
            this.FormClosed += new FormClosedEventHandler(this.formClosed);
            this.FormClosing += new FormClosingEventHandler(this.formClosing);

            //progressGroup
            this.progressGroup.Controls.Add(countLabel);
            this.progressGroup.Controls.Add(sendingLabel);
            this.progressGroup.Controls.Add(writeProgress);
            this.progressGroup.Location = new System.Drawing.Point(12, 12);
            this.progressGroup.Size = new System.Drawing.Size(260, 91);
            this.progressGroup.TabStop = false;
            this.progressGroup.Text = "Progress";

            //sendingLabel
            this.sendingLabel.AutoSize = true;
            this.sendingLabel.Location = new System.Drawing.Point(13, 21);
            this.sendingLabel.Text = "Ready";

            //writeProgress
            this.writeProgress.Location = new System.Drawing.Point(16, 46);
            this.writeProgress.Size = new System.Drawing.Size(224, 23);
            this.writeProgress.Minimum = 0;
            this.writeProgress.Maximum = 100;
            this.writeProgress.Value = 0;
            this.writeProgress.Visible = true;

            //countLabel
            this.countLabel.AutoSize = true;
            this.countLabel.Location = new System.Drawing.Point(13, 72);
            
            //abortButton
            this.abortButton.Location = new System.Drawing.Point(46, 109);
            this.abortButton.Size = new System.Drawing.Size(75, 23);
            this.abortButton.TabIndex = 1;
            this.abortButton.Text = "Abort";
            this.abortButton.UseVisualStyleBackColor = true;
            this.abortButton.Click += new System.EventHandler(this.buttonClicked);
            this.abortButton.Enabled = false;

            //doneButton
            this.doneButton.Location = new System.Drawing.Point(161, 109);
            this.doneButton.Size = new System.Drawing.Size(75, 23);
            this.doneButton.TabIndex = 0;
            this.doneButton.Text = "Begin";
            this.doneButton.UseVisualStyleBackColor = true;
            this.doneButton.Click += new System.EventHandler(this.buttonClicked);

            //worker
            this.worker.WorkerReportsProgress = true;
            this.worker.WorkerSupportsCancellation = true;
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.doWork);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(this.progressChanged);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);

        }
    }
}
