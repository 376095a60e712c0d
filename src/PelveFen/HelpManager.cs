/*
 * Tracks which help topic belongs to the selected tab and fills one help dialog with that topic's
 * title and body text. setActiveTab turns a numeric tab index into a TabId and stores it in static
 * state. For index 4 it also uses the vehicle's steering tab name. showHelpWindow and setActiveTab
 * both end in setHelpText, which passes getLabelText and getContentsText to the dialog, but only
 * while a dialog reference is held. helpClosing clears that reference so the next showHelpWindow
 * builds a fresh dialog. All state is static, and the getInstance object carries none of it.
 */
using System;

namespace PelveFen {
    class HelpManager {
        /// <summary>
        /// Created lazily by getInstance; none of the static members below read or depend on it.
        /// </summary>
        private static HelpManager instance = null;
        /// <summary>
        /// Written only by setActiveTab and read by getLabelText and getContentsText, so the
        /// dialog's title and body always come from the same tab.
        /// </summary>
        private static TabId activeTab;
        /// <summary>
        /// Null means no help dialog is open. showHelpWindow sets it and helpClosing clears it.
        /// </summary>
        private static HelpDialog helpDialog;

        private HelpManager() {
        }
        /// <summary>
        /// Builds the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static HelpManager getInstance() {
            if (instance == null) {
                instance = new HelpManager();
            }
            return instance;
        }
        /// <summary>
        /// Index 1 maps to BRAKE, 2 to ACCEL, 3 to SPEED, 5 to SHOCK_CAL, 6 to VELOCITY and 7 to
        /// SETTINGS. Index 4 depends on the vehicle. Any other value, such as 0, a negative number
        /// or 8, falls to GFORCE. For example, a tabIndex of 9 selects GFORCE, so its title is
        /// "GForce" and its body is HelpText.gforce.
        /// </summary>
        public static void setActiveTab(Int32 tabIndex) {
            if (tabIndex == 1) {
                activeTab = TabId.BRAKE;
            } else if (tabIndex == 2) {
                activeTab = TabId.ACCEL;
            } else if (tabIndex == 3) {
                activeTab = TabId.SPEED;
            } else if (tabIndex == 4) {
                // Slot 4 holds a different tab depending on the vehicle, so its name is compared
                // with each known constant in turn. A name that matches none of them, for instance
                // any other string, selects STEERING.
                String steeringTabName = VehicleChoiceManager.getInstance().getSteeringTabName();
                if (ApplicationConstants.EXHAUST.Equals(steeringTabName)) {
                    activeTab = TabId.EXHAUST;
                } else if (ApplicationConstants.EXH_MIST.Equals(steeringTabName)) {
                    activeTab = TabId.EXH_MIST;
                } else if (ApplicationConstants.PTM.Equals(steeringTabName)) {
                    activeTab = TabId.PTM;
                } else if (ApplicationConstants.TRIM_SW.Equals(steeringTabName)) {
                    activeTab = TabId.TRIM;
                } else {
                    activeTab = TabId.STEERING;
                }
            } else if (tabIndex == 5) {
                activeTab = TabId.SHOCK_CAL;
            } else if (tabIndex == 6) {
                activeTab = TabId.VELOCITY;
            } else if (tabIndex == 7) {
                activeTab = TabId.SETTINGS;
            } else {
                activeTab = TabId.GFORCE;
            }

            // Refreshes an already open dialog so its text follows tab switches. When no dialog is
            // open this does nothing.
            HelpManager.setHelpText();
        }

        /// <summary>
        /// The first call, or the first call after helpClosing, creates and shows a new dialog.
        /// Later calls reuse the open one. Either way the text is refreshed and the dialog is
        /// raised above other windows.
        /// </summary>
        public static void showHelpWindow() {
            if (HelpManager.helpDialog == null) {
                HelpManager.helpDialog = new HelpDialog();
                HelpManager.helpDialog.Show();
            }

            // Runs on both paths, so a reused dialog also picks up any tab change made since its
            // text was last set.
            HelpManager.setHelpText();
            HelpManager.helpDialog.BringToFront();
        }

        /// <summary>
        /// Once the reference is dropped, the next showHelpWindow builds a new dialog instead of
        /// reusing the old one. If the reference were not cleared, that showHelpWindow call would
        /// keep targeting the closed dialog.
        /// </summary>
        public static void helpClosing() {
            HelpManager.helpDialog = null;
        }

        /// <summary>
        /// Pulls the title and body from the current activeTab. When no dialog exists the text is
        /// not cached; it is rebuilt on the next showHelpWindow.
        /// </summary>
        private static void setHelpText() {
            if (HelpManager.helpDialog != null) {
                HelpManager.helpDialog.setText(HelpManager.getLabelText(), HelpManager.getContentsText());
            }
        }

        /// <summary>
        /// The four tabs that can occupy slot 4 (STEERING, EXHAUST, EXH_MIST, PTM and TRIM) return
        /// the same constants that setActiveTab compared against, so the title matches the
        /// vehicle's tab name. A TabId with no branch here gets an empty title.
        /// </summary>
        private static String getLabelText() {
            if (activeTab == TabId.GFORCE) {
                return "GForce";
            } else if (activeTab == TabId.BRAKE) {
                return "Brake";
            } else if (activeTab == TabId.ACCEL) {
                return "Accel";
            } else if (activeTab == TabId.SPEED) {
                return "Speed";
            } else if (activeTab == TabId.STEERING) {
                return ApplicationConstants.STEERING;
            } else if (activeTab == TabId.EXHAUST) {
                return ApplicationConstants.EXHAUST;
            } else if (activeTab == TabId.EXH_MIST) {
                return ApplicationConstants.EXH_MIST;
            } else if (activeTab == TabId.PTM) {
                return ApplicationConstants.PTM;
            } else if (activeTab == TabId.TRIM) {
                return ApplicationConstants.TRIM_SW;
            } else if (activeTab == TabId.SHOCK_CAL) {
                return "Shock Calibration";
            } else if (activeTab == TabId.VELOCITY) {
                return "Velocity";
            } else if (activeTab == TabId.SETTINGS) {
                return "Settings";
            } 

            return "";
        }

        /// <summary>
        /// Mirrors getLabelText branch for branch. A TabId added to one chain has to be added to
        /// the other, or the dialog shows a title with an empty body or the reverse.
        /// </summary>
        private static String getContentsText() {
            if (activeTab == TabId.GFORCE) {
                return HelpText.gforce;
            } else if (activeTab == TabId.BRAKE) {
                return HelpText.brake;
            } else if (activeTab == TabId.ACCEL) {
                return HelpText.accel;
            } else if (activeTab == TabId.SPEED) {
                return HelpText.speed;
            } else if (activeTab == TabId.STEERING) {
                return HelpText.steering;
            } else if (activeTab == TabId.EXHAUST) {
                return HelpText.exhaust;
            } else if (activeTab == TabId.EXH_MIST) {
                return HelpText.exh_mist;
            } else if (activeTab == TabId.PTM) {
                return HelpText.ptm;
            } else if (activeTab == TabId.TRIM) {
                return HelpText.trim_sw;
            } else if (activeTab == TabId.SHOCK_CAL) {
                return HelpText.shock_cal;
            } else if (activeTab == TabId.VELOCITY) {
                return HelpText.velocity;
            } else if (activeTab == TabId.SETTINGS) {
                return HelpText.settings;
            } 

            return "";
        }
    }
}
