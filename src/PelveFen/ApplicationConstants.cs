/*
 * Text and numbers shared across the application: title and about strings built from isTuner and
 * the version fields, labels for shock tables and velocity columns, and a few counts and offsets.
 * The private constructor prevents instances. Static readonly fields are initialized in textual
 * order, so the fields read by ABOUT_TEXT and ABOUT_TITLE must stay above them, or they would read
 * false and null.
 */
namespace PelveFen {

    class ApplicationConstants {
        private ApplicationConstants() { }
        public static readonly bool isTuner = true;

        public static readonly string VERSION = "1.0.3";
        public static readonly string VERSION_DATE = "21 Nov 2022";
        public static readonly string COPYRIGHT_INFO = "2022 RENBELIX Sport";
        /// <summary>
        /// isTuner selects the same suffix here and in ABOUT_TITLE.
        /// </summary>
        public static readonly string ABOUT_TEXT = "TALDANO Suspension " + (isTuner ? "Tuner" : "Loader") + "\nVersion " + VERSION + ", " + VERSION_DATE + "\ncopyright " + COPYRIGHT_INFO;
        public static readonly string ABOUT_TITLE = "About TALDANO Suspension " + (isTuner ? "Tuner" : "Loader");

        public static readonly string TITLE_SEPARATOR = " - ";

        public static readonly string STEERING = "Steering";

        public static readonly string PTM = "PTM";

        public static readonly string EXHAUST = "Exhaust";

        public static readonly string EXH_MIST = "Exhaust/Mister";

        public static readonly string TRIM_SW = "Trim Switch";

        public static readonly string SHOCK_EXHAUST_LABEL = "Index: ";
        public static readonly string SHOCK_PTM_LABEL = "Setting: ";
        public static readonly string SHOCK_STEER_LABEL = "Deg/s: ";

        public static readonly int VELOCITY_COLUMN_OFFSET = 13;
        public static readonly int VELOCITY_LNC_COLUMN_OFFSET = 20;
        public static readonly string VELOCITY = "Velocity";

        /// <summary>
        /// Both column arrays hold seven names in the same order and differ only in the middle
        /// entry, a quoted zero here and a space-padded zero below.
        /// </summary>
        public static readonly string[] VEL_DATA_COLUMNS = new string[] {"Cmp-High", "Cmp-Med", "Cmp-Low", "\"0\"", "Reb-Low", "Reb-Med", "Reb-High"};
        public static readonly string[] VELOCITY_TABLE_COLUMNS = new string[] {"Cmp-High", "Cmp-Med", "Cmp-Low", "       0", "Reb-Low", "Reb-Med", "Reb-High"};

        public static readonly string NOT_APPLICABLE = "---";

        public static readonly int NUM_QUADRANTS = 4;
        public static readonly int NUM_TABLE_SETS = 3;
    }
}
