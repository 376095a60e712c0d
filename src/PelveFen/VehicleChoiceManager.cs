/*
 * Tracks the selected vehicle type and serves that vehicle's labels and limits from a fixed
 * VehicleConstants bundle. The starting type comes from the saved VehType setting, and a name that
 * matches no known type falls back to Audi. Changing the type swaps the bundle, writes its name
 * back to the setting, saves it and notifies listeners, dropping any that throw. The getters hand
 * out the bundle's arrays themselves, so a caller that writes into one changes it for every user.
 * VehicleTypeEnum values index VEHICLE_TYPE_NAMES, so the two must stay in the same order.
 */
using System;
using System.Collections.Generic;

namespace PelveFen {

    internal enum VehicleTypeEnum {
        Audi, VW
    };

    // This manager allows the application to track which type of vehicle has 
    // been selected, allowing for readable and maintainable labels based upon
    // the vehicle type selected.
    internal class VehicleChoiceManager {

        private static VehicleChoiceManager instance;
        private HashSet<VehicleChangeListener> listeners = new HashSet<VehicleChangeListener>();
        private HashSet<VehicleChangeListener> badListeners = new HashSet<VehicleChangeListener>();
        /// <summary>
        /// This initialiser runs when getInstance first builds the manager, so the setting is read
        /// at that moment and not on each call.
        /// </summary>
        private VehicleConstants currVehicleVals = getVehicleVals(getVehicleTypeByName(GalveTra.Properties.Settings.Default.VehType));

        private VehicleChoiceManager() {
        }

        public static VehicleChoiceManager getInstance() {
            if (instance == null) {
                instance = new VehicleChoiceManager();
            }
            return instance;
        }

        public void addVehicleChangeListener(VehicleChangeListener listener) {
            if (listener != null && !listeners.Contains(listener)) {
                listeners.Add(listener);
            }
        }

        public void removeVehicleChangeListener(VehicleChangeListener listener) {
            if (listener != null && listeners.Contains(listener)) {
                listeners.Remove(listener);
            }
        }

        public void setActiveVehicleType(VehicleTypeEnum newVehicleType) {
            // Choosing the current type again does nothing: no save and no notification.
            if(newVehicleType != currVehicleVals.getVehicleType()) {
                currVehicleVals = getVehicleVals(newVehicleType);
                // The enum value indexes the name list, so VW (1) is stored as "VW [3 modes]".
                GalveTra.Properties.Settings.Default.VehType = VehicleConstants.VEHICLE_TYPE_NAMES[(int)currVehicleVals.getVehicleType()];
                GalveTra.Properties.Settings.Default.Save();
                notifyListeners();
            }
        }

        /// <summary>
        /// Searches VEHICLE_TYPE_NAMES with exact Equals and uses the index as the enum value: "VW
        /// [3 modes]" gives 1, VW. A null or unknown name gives Audi.
        /// </summary>
        public static VehicleTypeEnum getVehicleTypeByName(String theName) {

            for(int i = 0; i < VehicleConstants.VEHICLE_TYPE_NAMES.Length; i++) {
                if(VehicleConstants.VEHICLE_TYPE_NAMES[i].Equals(theName)) {
                    return (VehicleTypeEnum)i;
                }
            }

            // default
            return VehicleTypeEnum.Audi;

        }

        public VehicleTypeEnum getActiveVehicleType() {
            return currVehicleVals.getVehicleType();
        }

        public String getActiveVehicleTypeName() {
            return currVehicleVals.getVehicleName();
        }

        public String getActiveVehicleTypeTitle() {
            return currVehicleVals.getVehicleTitle();
        }

        /// <summary>
        /// True only when the third table-set name is exactly "Driveline"; both bundles here name
        /// it "Chassis Track", so both give false.
        /// </summary>
        public bool getActiveVehicleHasDriveline() {
            String thirdSetName = currVehicleVals.getTableSetNames()[2];
            return ("Driveline".Equals(thirdSetName));
        }

        public bool getActiveVehicleHasGOut() {
            return currVehicleVals.getHasGOut();
        }

        public String[] getTableSetNames() {
            return currVehicleVals.getTableSetNames();
        }

        public String[,] getQuadrantNames() {
            return currVehicleVals.getQuadrantNames();
        }

        public String[,] getShortQuadrantNames() {
            return currVehicleVals.getShortQuadrantNames();
        }

        public String[] getDamperNames() {
            return currVehicleVals.getDamperNames();
        }

        public String[] getAccelLabels() {
            return currVehicleVals.getAccelLabels();
        }

        public String getSteeringTabName() {
            return currVehicleVals.getSteeringTabName();
        }

        public String getSteeringShockPanelLabel() {
            return currVehicleVals.getSteeringShockPanelLabel();
        }

        public String[] getSteeringDirectionLabels() {
            return currVehicleVals.getSteeringDirectionLabels();
        }

        public String[] getSteeringTableLabels() {
            return currVehicleVals.getSteeringTableLabels();
        }

        public UInt16[] getMaxDamperValues() {
            return currVehicleVals.getMaxDamperValues();
        }

        public String getVelocityTabName() {
            return currVehicleVals.getVelocityTabName();
        }

        /// <summary>
        /// Every type other than VW, Audi included, maps to the Audi bundle.
        /// </summary>
        private static VehicleConstants getVehicleVals(VehicleTypeEnum type) {
            if(type.Equals(VehicleTypeEnum.VW)) {
                return VehicleConstants.VW_vals;
            } else {
                return VehicleConstants.Audi_vals;
            }
        }

        //  Convenient way to get the Vehicle constants for a given Application Type - the
        //   constants are stored per-application by storing names in the VehicleConstants.VEHICLE_TYPE_NAMES array
        public static VehicleConstants getVehicleConstantsByName(String type) {
            // Only the name at index 1 selects VW; every other string, null included, gets the
            // Audi bundle.
            if(VehicleConstants.VEHICLE_TYPE_NAMES[1].Equals(type)) {
                return VehicleConstants.VW_vals;
            } else {
                return VehicleConstants.Audi_vals;
            }
        }

        /// <summary>
        /// Uses the same drop-on-throw scheme as the table-set listeners. badListeners is cleared
        /// before the loop and again after removal, so it is empty between calls.
        /// </summary>
        private void notifyListeners() {
            badListeners.Clear();
            foreach (VehicleChangeListener listener in listeners) {
                try {
                    listener.vehicleChanged();
                } catch (Exception) {
                    badListeners.Add(listener);
                }
            }
            if (badListeners.Count > 0) {
                foreach (VehicleChangeListener badListener in badListeners) {
                    listeners.Remove(badListener);
                }
                badListeners.Clear();
            }
        }
    }

    internal interface VehicleChangeListener {
        void vehicleChanged();
    }

    /// <summary>
    /// Bundles one vehicle's labels and limits; the constructor is private, so the only instances
    /// are the two static bundles below.
    /// </summary>
    internal class VehicleConstants {
        private VehicleTypeEnum vtEnum;
        private String vehicleName;
        private String vehicleTitle;
        private String[] tableSetNames;
        /// <summary>
        /// The 2-D label arrays are indexed [table set, quadrant], 3 rows by 4 columns in both
        /// bundles, to match TableSetEnum and QuadrantEnum.
        /// </summary>
        private String[,] quadrantNames;
        private String[,] shortQuadrantNames;
        private String[] damperNames;
        private String[] accelLabels;
        private String steeringTabName;
        private String steeringShockPanelLabel;
        private String[] steeringDirectionLabels;
        private String[] steeringTableLabels;
        /// <summary>
        /// One limit per table set; TableSetChangeMgr indexes it with the table-set number.
        /// </summary>
        private UInt16[] maxDamperVals;
        private String velocityTabName;
        private bool hasGOutSettings;

        private VehicleConstants(VehicleTypeEnum vEnum, String vName, String vTitle, String[] setNames, String[,] quadNames,
         String[,] shortQuadNames, String[] dampNames, String[] accLabels, String steerTabName, String steerShockLabel,
         String[] steerDirLabels, String[] steerTableLabs, UInt16[] maxDamps, String velTabName, bool hasGOut) {
            this.vtEnum = vEnum;
            this.vehicleName = vName;
            this.vehicleTitle = vTitle;
            this.tableSetNames = setNames;
            this.quadrantNames = quadNames;
            this.shortQuadrantNames = shortQuadNames;
            this.damperNames = dampNames;
            this.accelLabels = accLabels;
            this.steeringTabName = steerTabName;
            this.steeringShockPanelLabel = steerShockLabel;
            this.steeringDirectionLabels = steerDirLabels;
            this.steeringTableLabels = steerTableLabs;
            this.maxDamperVals = maxDamps;
            this.velocityTabName = velTabName;
            this.hasGOutSettings = hasGOut;
        }

        internal VehicleTypeEnum getVehicleType() {
            return vtEnum;
        }

        internal String getVehicleName() {
            return vehicleName;
        }

        internal String getVehicleTitle() {
            return vehicleTitle;
        }

        internal String[] getTableSetNames() {
            return tableSetNames;
        }

        internal String[,] getQuadrantNames() {
            return quadrantNames;
        }

        internal String[,] getShortQuadrantNames() {
            return shortQuadrantNames;
        }

        internal String[] getDamperNames() {
            return damperNames;
        }

        internal String[] getAccelLabels() {
            return accelLabels;
        }

        internal String getSteeringTabName() {
            return steeringTabName;
        }

        internal String getSteeringShockPanelLabel() {
            return steeringShockPanelLabel;
        }

        internal String[] getSteeringDirectionLabels() {
            return steeringDirectionLabels;
        }

        internal String[] getSteeringTableLabels() {
            return steeringTableLabels;
        }

        internal UInt16[] getMaxDamperValues() {
            return maxDamperVals;
        }

        internal String getVelocityTabName() {
            return velocityTabName;
        }

        internal bool getHasGOut() {
            return hasGOutSettings;
        }
        
        
	/// <summary>
	/// These are declared above the arrays and bundles that use them because static initialisers
	/// run in textual order; moved below, they would still be null when those arrays are built.
	/// </summary>
	private static readonly String Audi_3mode = "Audi [3 modes]";
	
	private static readonly String VW_3mode = "VW [3 modes]";
	
	private static readonly String A_3 = "Audi 3m";
	private static readonly String VW_3 = "VW 3m";

        /// <summary>
        /// The position is the VehicleTypeEnum value, 0 for Audi and 1 for VW; these strings are
        /// what the VehType setting stores.
        /// </summary>
        public static readonly String[] VEHICLE_TYPE_NAMES =
        {
            Audi_3mode, VW_3mode 
        };

        /// <summary>
        /// Short titles in the same order as VEHICLE_TYPE_NAMES.
        /// </summary>
        public static readonly String[] VEHICLE_TYPE_TITLES =
        {
            A_3, VW_3
        };

        /// <summary>
        /// Ten acceleration labels: eight steps of 12.5% up to 100%, then the two launch labels.
        /// The eleven steering table labels run 50 down to 0 and back up to 50, and no G-out
        /// settings are flagged.
        /// </summary>
        internal static readonly VehicleConstants Audi_vals = new VehicleConstants(
            VehicleTypeEnum.Audi, Audi_3mode, A_3,
            new String[] { "Chassis Normal", "Chassis Sport", "Chassis Track" },
            new String[,] { { "Left-Front", "Right-Front", "Left-Rear", "Right-Rear" }, { "Left-Front", "Right-Front", "Left-Rear", "Right-Rear" }, { "Left-Front", "Right-Front", "Left-Rear", "Right-Rear" } },
            new String[,] { { "LF", "RF", "LR", "RR" }, { "LF", "RF", "LR", "RR" }, { "LF", "RF", "LR", "RR" } },
            new String[] { "Shock", "Shock", "Shock" },
            new String[] { "          12.5% ", "          25% ", "          37.5% ", "          50% ", "          62.5% ", "          75% ", "          87.5% ", "        100% ", "Launch end  ", "Launch start  " },
            ApplicationConstants.STEERING,
            ApplicationConstants.SHOCK_STEER_LABEL,
            new String[] { "CCW", "CW" },
            new String[] { "   50", "   40", "   30", "   20", "   10", "    0", "   10", "   20", "   30", "   40", "   50" },
            new UInt16[] { 2000, 2000, 2000 },
            ApplicationConstants.VELOCITY,
            false
        );

        /// <summary>
        /// Holds the same values as the Audi bundle except for the type, name and title, so
        /// switching between these two vehicles changes only those three.
        /// </summary>
        internal static readonly VehicleConstants VW_vals = new VehicleConstants(
            VehicleTypeEnum.VW, VW_3mode, VW_3,
            new String[] { "Chassis Normal", "Chassis Sport", "Chassis Track" },
            new String[,] { { "Left-Front", "Right-Front", "Left-Rear", "Right-Rear" }, { "Left-Front", "Right-Front", "Left-Rear", "Right-Rear" }, { "Left-Front", "Right-Front", "Left-Rear", "Right-Rear" } },
            new String[,] { { "LF", "RF", "LR", "RR" }, { "LF", "RF", "LR", "RR" }, { "LF", "RF", "LR", "RR" } },
            new String[] { "Shock", "Shock", "Shock" },
            new String[] { "          12.5% ", "          25% ", "          37.5% ", "          50% ", "          62.5% ", "          75% ", "          87.5% ", "        100% ", "Launch end  ", "Launch start  " },
            ApplicationConstants.STEERING,
            ApplicationConstants.SHOCK_STEER_LABEL,
            new String[] { "CCW", "CW" },
            new String[] { "   50", "   40", "   30", "   20", "   10", "    0", "   10", "   20", "   30", "   40", "   50" },
            new UInt16[] { 2000, 2000, 2000 },
            ApplicationConstants.VELOCITY,
            false
        );
    }
}
