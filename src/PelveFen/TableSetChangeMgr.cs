/*
 * Keeps the one application-wide choice of table set (FIRST, SECOND or THIRD) and resolves labels
 * for it from the active vehicle's constants in VehicleChoiceManager. Changing the set notifies
 * registered listeners, and any listener that throws is dropped. Both enums are used as array
 * indexes, so their order must match the rows and columns of the vehicle label arrays.
 */
using System;
using System.Collections.Generic;

namespace PelveFen
{

    internal enum TableSetEnum
    {
        FIRST, SECOND, THIRD
    };

    internal enum QuadrantEnum
    {
        NW, NE, SW, SE
    };

    internal class TableSetChangeMgr {

        /// <summary>
        /// Created on the first getInstance call and reused after that.
        /// </summary>
        private static TableSetChangeMgr instance;
        /// <summary>
        /// Starts as FIRST, the enum's default, so choosing FIRST at startup notifies no one.
        /// </summary>
        private TableSetEnum tableSet;
        private HashSet<TableSetChangeListener> listeners = new HashSet<TableSetChangeListener>();
        private HashSet<TableSetChangeListener> badListeners = new HashSet<TableSetChangeListener>();
        /// <summary>
        /// The same instance getInstance returns everywhere, so a vehicle change shows up in these
        /// lookups without fetching again.
        /// </summary>
        private VehicleChoiceManager vehMgr = VehicleChoiceManager.getInstance();

        /// <summary>
        /// Fixed labels for the EXHAUST and EXH_MIST tabs, indexed in NW, NE, SW, SE order; they
        /// ignore both the table set and the vehicle.
        /// </summary>
        private String[] EXHAUST_LABELS =       { "TPS Min", "TPS Max", "Speed Min", "Speed Max" };
        private String[] EXH_MIST_LABELS =      { "TPS Min", "TPS Max", "Speed Min/Deg. C", "Speed Max" };

        private TableSetChangeMgr() {

        }

        public static TableSetChangeMgr getInstance() {
            if (instance == null) {
                instance = new TableSetChangeMgr();
            }
            return instance;
        }

        public void addTableSetChangeListener(TableSetChangeListener listener) {
            if (listener != null && !listeners.Contains(listener)) {
                listeners.Add(listener);
            }
        }

        public void removeTableSetChangeListener(TableSetChangeListener listener) {
            if (listener != null && listeners.Contains(listener)) {
                listeners.Remove(listener);
            }
        }

        public void setCurrentTableSet(TableSetEnum newTableSet) {
            // Choosing the current set again notifies no one.
            if(newTableSet != tableSet) {
                tableSet = newTableSet;
                notifyListeners();
            }
        }

        public TableSetEnum getActiveTableSet() {
            return tableSet;
        }

        public String getActiveTableSetName() {
            // The table set's number picks the entry; SECOND (1) with the Audi bundle gives
            // "Chassis Sport".
            return vehMgr.getTableSetNames()[(int) tableSet];
        }

        public String getActiveTableSetQuadrantName(QuadrantEnum quadrant) {
            // The row is the table set and the column the quadrant: THIRD with SW reads [2,2],
            // "Left-Rear".
            return vehMgr.getQuadrantNames()[(int) tableSet, (int) quadrant];
        }

        /// <summary>
        /// A tabName matching neither constant falls through to the vehicle's quadrant labels for
        /// the active set.
        /// </summary>
        public String getActiveTableSetQuadrantName(String tabName, QuadrantEnum quadrant)
        {
            
            if (ApplicationConstants.EXHAUST.Equals(tabName))
            {
                return EXHAUST_LABELS[(int)quadrant];
            }
            else if (ApplicationConstants.EXH_MIST.Equals(tabName))
            {
                return EXH_MIST_LABELS[(int)quadrant];
            }
            
			return vehMgr.getQuadrantNames()[(int)tableSet, (int)quadrant];
        }

        public String getActiveTableSetShortQuadrantName(QuadrantEnum quadrant) {
            return vehMgr.getShortQuadrantNames()[(int) tableSet, (int) quadrant];
        }

        public String getActiveTableSetDamperName() {
            return vehMgr.getDamperNames()[(int) tableSet];
        }

        public UInt16 getActiveTableSetMaxDamperValue() {
            return vehMgr.getMaxDamperValues()[(int) tableSet];
        }

        /// <summary>
        /// Each listener's exception is caught so that the rest still get the event. Failing
        /// listeners are gathered and removed after the loop, because removing from a HashSet while
        /// enumerating it throws.
        /// </summary>
        private void notifyListeners() {
            badListeners.Clear();
            foreach(TableSetChangeListener listener in listeners) {
                try {
                    listener.tableSetChanged();
                } catch (Exception ) {
                    badListeners.Add(listener);
                }
            }
            if(badListeners.Count > 0) {
                foreach(TableSetChangeListener badListener in badListeners) {
                    listeners.Remove(badListener);
                }
            }
        }
    }

    internal interface TableSetChangeListener
    {
        void tableSetChanged();
    }
}
