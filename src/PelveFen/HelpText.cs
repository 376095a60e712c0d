/*
 * Holds the help body text for each tab as public static verbatim strings, which
 * HelpManager.getContentsText picks by the active TabId. Each field is returned for exactly one
 * TabId. The strings keep their embedded tab characters and line breaks, and a doubled quote
 * stands for one quotation mark, so the dialog shows the layout as written. The fields are neither
 * const nor readonly, so the dialog shows whatever value a field holds when setHelpText runs.
 * Several paragraphs, including the per-corner Settings Edit Panel text and the exhaust cell
 * ranges, are repeated across fields, so a wording change must be made in every copy.
 */
using System;
using System.Linq;

namespace PelveFen {
    class HelpText {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; it only serves as a
        /// container for the static strings.
        /// </summary>
        private HelpText() {
        }

        /// <summary>
        /// Shown for TabId.GFORCE, which is also the fallback for any tab index outside 1 through
        /// 7, so this text appears whenever the index is unrecognised. It covers the table
        /// quadrants, the per-corner cell layout and the comfort parameters. Its worked examples
        /// must stay consistent: a G Rate Max of 20 is read as 0.2G, and a Default Rate of 15
        /// applies 15% of the shock calibration.
        /// </summary>
        public static String gforce = @"	The G-Force tab is where one sets the main damping force for each damper for any given ""G"" force, as well as where one sets the G Comfort Parameters for ride quality.

G-Force Table
	The G-Force Table represents the physical G-Forces imparted on the vehicle.As such the upper portion of the table represents the vehicle during braking; the lower portion of the table represents the vehicle under acceleration; the right side of the table represents the vehicle turning left (GForce applied to right side of vehicle); and the left side of the table represents the vehicle turning right (GForce applied to left side of vehicle). The percentage selected here represents the overall percentage of available damping force as set in the ""Shock Calibration Table"".

Settings Edit Panel
	Each selectable box inside the G-Force Table contains four smaller boxes representing each corner of the vehicle.The cells are arranged to match each wheel; the top-left cell is the front-left wheel, the right-top cell is the front-right wheel, the bottom-left cell is the rear-left wheel, and the bottom-right cell is the rear-right wheel.The dampers are set in each box by changing the percentage in the Settings Edit Panel. The percentage selected here represents the overall percentage of available damping force as set in the ""Shock Calibration Table"". Shades of grey directly correlate to the shock calibration table. Always remember to hit update to save in the cell you are editing.

G Comfort Parameters box
	The G Comfort Parameters Box determines ride quality when there is little to no G Force.The G Comfort Parameters Box can be set to any G-Force value, thereby influencing ride quality from 0G’s to 0.4G’s in any direction, for example.

	• Default Rate - This is the “Default” soft shock setting when operating inside the ""G patch"" or ""box"". This number is the % from the shock calibration table.So if a 1 or 15 is present, 1% or 15% of the shock calibration will be applied.

	• Offset - This is a calculated value and is always set to 100 on the new units.

	• Rate of Change(Sensitivity) - This is the rate of change within the box, or G Patch.The greater the number, the higher the sensitivity.  This means the you will not deviate from the Default rate (Lng rate) as quickly.  The smaller the number, the lower the sensitivity.This means you will deviate from the Default rate (Lng rate) more quickly.  Therefore this is why we have a lower number in ""sport"" mode (10) compared to “normal” mode(15).

	• G Rate Max - This number defines the box, or G Patch.You need to move the decimal to the left 2 places, then you view this number as a G force value. For example, the number 20 represents .2G.  Within this .2G box, the Default rate (Lng Rate) applies. The size of the box can be from .3G to .1G, anything outside of this can have some un-desirable effects.

	• G Mix (percent) - This number controls the percentage of the G-Force table values mixed in to the overall shock current values.  This setting is only available on certain vehicles, and will have no effect on any others.";

        /// <summary>
        /// Shown for tab index 1. It describes brake pressure as a predictive input applied before
        /// the G-force table, for the time given by Decay, where 1000 means 1.0 second and 0500
        /// means 0.5 seconds. The Settings Edit Panel paragraph is one of the repeated copies; it
        /// also appears in gforce, accel, speed, steering and ptm.
        /// </summary>
        public static String brake = @"	The Brake tab is where one sets the damping force modifier for each damper for any given brake pressure input force.  By utilizing brake pressure the damper force can be increased before the vehicle begins diving under braking or waiting for the G sensor.  This is a predictive strategy.

Brake Pressure Table
	Just as with the G-Force Table, each box of the Brake Table contains four smaller boxes representing each corner of the vehicle.The percentage selected here represents the overall percentage of available damping force as set in the ""Settings Edit Panel"".  The damper percentage is applied when the brake is pressed, and remains applied for the amount of time selected in the ""Decay"" portion of the ""Threshold Box"". After this time has elapsed, the G-Force table is applied.

The brake table is used to slow the weight transfer to the front tires, provide more front grip and help reduce ABS intervention (when equipped). The rear dampers are stiffened to prevent(slow) the weight transfer to the front tires and increase rear grip.  This also helps reduce the load on the front tires and unwanted ABS intervention.

Settings Edit Panel
	Each selectable box inside the G-Force Table contains four smaller boxes representing each corner of the vehicle. The cells are arranged to match each wheel; the top-left cell is the front-left wheel, the right-top cell is the front-right wheel, the bottom-left cell is the rear-left wheel, and the bottom-right cell is the rear-right wheel.  The dampers are set in each box by changing the percentage in the Settings Edit Panel.  The percentage selected here represents the overall percentage of available damping force as set in the “Shock Calibration Table”. Shades of grey directly correlate to the shock calibration table. Always remember to hit update to save in the cell you are editing.

Threshold Box
	The Threshold Box allows one to set the amount of time the damper force is applied once a set brake pressure has been exceeded and the vehicle is over a set minimum speed.

	• Decay - The Brake Pressure Table is applied before the G-Force Table is referenced.  It is only active for the specified “decay” value.  This is usually set to 1000. 1000 = 1.0sec; 0500 = 0.5sec; etc.

	• Pressure - This table is only active when you reach the set brake pressure setting, and is calculated as BAR per millisecond.

	• Speed - This table is only active once you exceed the minimum speed.It is typically set to 5mph.";

        /// <summary>
        /// Shown for tab index 2 and the longest entry. Besides the throttle table and its Decay,
        /// TPS and Speed thresholds, it carries the launch assist steps. The Timer is in
        /// milliseconds with a stated ceiling of 10000, which is 10 seconds, and a typical value of
        /// about 1000. Any limit change in the launch settings should be reflected in these
        /// numbers.
        /// </summary>
        public static String accel = @"	The Accel tab is where one sets the damping force modifier for each damper for the given throttle position.By utilizing throttle position the damper force can be increased or decreased as needed to allow the vehicle to put power down on corner exit or squat on straight line launches.It can also be utilized to predict higher speeds and increase damping as needed.This is a predictive strategy.

Accel Percentage Table
	Just as with the G-Force Table, each box of the Accel Table contains four smaller boxes representing each corner of the vehicle.The percentage selected here represents the overall percentage of available damping force as set in the ""Settings Edit Panel"".  The damper percentage is applied when the throttle is pressed, and remains applied for the amount of time selected in the “Decay” portion of the ""Threshold Box"". After this time has elapsed, the G-Force table is applied.

NOTE: The units on the graph are units of G-force, and can be easily compared to other values in other tabs and on the G-force table.

Settings Edit Panel
	Each selectable box inside the G-Force Table contains four smaller boxes representing each corner of the vehicle. The cells are arranged to match each wheel; the top-left cell is the front-left wheel, the right-top cell is the front-right wheel, the bottom-left cell is the rear-left wheel, and the bottom-right cell is the rear-right wheel.The dampers are set in each box by changing the percentage in the Settings Edit Panel. The percentage selected here represents the overall percentage of available damping force as set in the “Shock Calibration Table”. Shades of grey directly correlate to the shock calibration table. Always remember to hit update to save in the cell you are editing.

Threshold box
	The Threshold Box allows one to set the amount of time the damper force is applied once a set throttle position has been exceeded and the vehicle is over a set minimum speed.
	• Decay - The Accel Percentage Table is applied before the G-Force Table is referenced. It is only active for the specified “decay” value.This is usually set to 1000. 1000 = 1.0sec; 0500 = 0.5sec; etc.
	• TPS - This table is only active when you reach the set throttle position rate setting, and is calculated as a percentage of maximum throttle.
	• Speed - This table is only active up to the target speed.  It is typically set to 60mph.

Launch Assist
	Certain vehicles have a launch-assist mode (see firmware details for confirmation).  This mode pre-sets the front and rear dampers for optimum grip on the launch.

To use launch assist:
	• Come to a full stop.
	• In a manual-trans car, push the clutch pedal in all the way.  In an automatic car, press the brake pedal with moderate pressure.
	• Give the throttle a hard blip -- just a quick stab, you don't even have to wait for the engine to respond.
The vehicle is now staged.

	The ""Launch Start"" cell controls the shock settings at the start of launch.  The ""Launch End"" cell controls the shock settings at the end of the launch process.  The ""Timer"" in the Threshold box sets the time from when the vehicle starts to move until the ""Launch End"" cell is engaged.  The value in the ""Timer"" box is in units of milliseconds, with a maximum value of 10 seconds (10000 milliseconds).  A common value would be around 1000 milliseconds -- the time should be set to allow the vehicle to get through most of 60-foot distance at launch.";

        /// <summary>
        /// Shown for tab index 3. It states that the table spans 60 to 150 mph, that values beyond
        /// 150 mph extrapolate from the last cells, and that speed percentages are added to the
        /// G-force table only below the G-limit threshold. For example, with the usual 0.30G per
        /// second threshold, exceeding 0.3G per second stops the speed table from being added.
        /// </summary>
        public static String speed = @"	The Speed tab is where one sets the speed at which the system does or does not influence overall damper force.The settings on this tab are used to provide stability as the vehicle speed increases from 60 to 150mph.Over 150mph, the last group of cells extrapolates out.

NOTE: The percentages selected in the Settings Edit Panel for each speed are added to the percentages in the G-Force table when the vehicle is at or above the set speed and below the G-Force setting in the Speed G-Limit Threshold.

Speed Table
	The Speed Table has 60mph on the left, and 150mph on the right.The calibration can be changed the same way the shock calibration can be changed.Clear all values, input your 60mph values and your 150mph values, then click “fill empty” and the system will interpolate the rest.

Settings Edit Panel
	Each selectable box inside the G-Force Table contains four smaller boxes representing each corner of the vehicle. The cells are arranged to match each wheel; the top-left cell is the front-left wheel, the righttop cell is the front-right wheel, the bottom-left cell is the rear-left wheel, and the bottom-right cell is the rear-right wheel.The dampers are set in each box by changing the percentage in the Settings Edit Panel.  The percentage selected here represents the overall percentage of available damping force as set in the ""Shock Calibration Table"". Shades of grey directly correlate to the shock calibration table. Always remember to hit update to save in the cell you are editing.

Speed G-Limit Threshold Box
• This setting controls when the speed table is actively influencing the force of the dampers.
• Units are usually setup with .30G per second in all 4 values.This means when the car exceeds .3G per second in any direction, the speed table will no longer be applied in addition to the G-Force table.";

        /// <summary>
        /// Shown for tab index 4 only when the vehicle's steering tab name matches none of the
        /// exhaust, mister, PTM or trim switch constants, because STEERING is the final else in
        /// setActiveTab.
        /// </summary>
        public static String steering = @"	The Steering tab is used to predict the rate of change in wheel angle as you turn the steering wheel. This table is not used in the core tuning program, but is an additional option for tuning if you want to use it.  We use this table in some applications for ten position global offset for racing and tuning.

Settings Edit Panel
	Each selectable box inside the G-Force Table contains four smaller boxesrepresenting each corner of the vehicle.The cells are arranged to match each wheel; the top-left cell is the front-left wheel, the right-top cell is the front-right wheel, the bottom-left cell is the rear-left wheel, and the bottom-right cell is the rear-right wheel.  The dampers are set in each box by changing the percentage in the Settings Edit Panel. The percentage selected here represents the overall percentage of available damping force as set in the “Shock Calibration Table”. Always remember to hit update to save in the cell you are editing.

Steering Angle (Rate of Change) Table - A predictive way to determine weight transfer based on steering.  Shades of grey directly correlate to the shock calibration table.The CCW (Counter-clockwise) end of the table refers to the rate of wheel angle change caused by turning the wheel counterclockwise and the CW (Clockwise) end of the table refers to the rate of wheel angle change caused by turning the wheel clockwise.";

        /// <summary>
        /// Shown for tab index 5. The damper current ranges run from full soft to full stiff in
        /// milliamps, for example 1500 mA to 500 mA, and one listed type runs in the reverse
        /// direction. The linear table procedure is clear all, set the 0% cells, set the 100%
        /// cells, then fill empty to interpolate. The write steps refer to the settings tab and the
        /// tools menu, so they must track those labels.
        /// </summary>
        public static String shock_cal = @"	The Shock Calibration tab is the most important and influential table, as all other tables reference it.  The Shock Calibration Table has 0% of current being used on the left, and 100% of current being used on the right.The Shock Calibration Tab is where one sets the allowable range in current sent to the dampers.

Damper operating range
	• OEM dampers – 1500mA is full soft and 500mA is full stiff.
	• Tractive dampers – 1900mA is full soft and 500mA is full stiff.
	• MagneRide shocks – 0mA is full soft and 1000mA is full stiff (shock calibration table is reversed from that of Tractive and other OEM dampers).

To build a linear shock calibration table proceed as follows
	• Click the “clear all” button.
	• Input the desired 0% values.To do this, click on the respective cell and input the desired mA in the “calibrated at” box.Then click the “update” box.Do this for all 4 of the 0% cells.
	• Set your 100% cells in the same manner.
	• Click the “fill empty” button and the software will interpolate the remaining cells.

Writing the new shock calibration
	• Make sure that under the read and write boxes that “all” is selected.  Then double check what mode you will be writing this calibration to.To do this, click on the settings tab, take note what mode you are altering, i.e. ""normal"" or ""sport"" and then confirm what mode you will be writing to: ""normal"" or ""sport"".
	• Go back to the shock calibration tab and click the “write” button.
	• It is then a good idea to reset the board. Click the tools menu, select ""reset board"".";

        /// <summary>
        /// Shown for tab index 6. The compression and rebound bands are 0 to 3, 3 to 5 and 5 to 8
        /// inches per second, with compression on the negative side and rebound on the positive
        /// side. This text points the reader to the Zero Travel section of the settings string, so
        /// the two texts have to stay in step.
        /// </summary>
        public static String velocity = @"	Velocity tuning is available for all cars that are ride-height equipped (most V2 controller-based cars).

	Compression and Rebound table
	Representation of low (0-3 IN/sec), medium (3-5 IN/sec), high (5-8 IN/sec) speed compression and rebound based on the travel speed of the shocks.Darker shades indicate a positive percentage change (more damping) from where the shocks were calibrated, while lighter shades indicate a negative percentage change(less damping) from where the shocks were calibrated.
	When looking at the table, “0” is static ride height, at the current time you will use 3 cells to left and 3 cell to the right of zero.The table will be from zero to 8” per second for compression and rebound.  Compression is the Negative values, left side of the table.  Rebound is the Positive values, right side of table.

Note: cars should be zero travelled at ride height with driver on set-up table (see setting tab).

Travel Stops
	The values for the maximum compression and drop for each of the shocks, which influences the values in the compression and rebound table.

Note: In order for Velocity tuning to be functional, you must zero your vehicle’s ride height(see Zero Travel instructions in Settings Table).";

        /// <summary>
        /// Shown for tab index 7. The mode colour list (Normal yellow, Sport red, Track blue)
        /// describes the outlines drawn around the tabs, so it has to agree with the colours the UI
        /// actually uses. This text also holds the Zero Travel instructions that the velocity text
        /// refers to.
        /// </summary>
        public static String settings = @"	The Settings tab is where the selection for reading and writing to and from the ECU, Mode to edit(Normal, Sport, Track) and which mode to write to the ECU after editing is complete.  Each Mode is easily identified by the color of the outline on all Tabs: (this is not to be confused with overall reading and writing; the read all and write all is done under the tools drop down)

• Normal: Yellow
• Sport: Red
• Track: Blue

Read from Controller - Select the Mode from which you wish to read.
Write to Controller - Select the Mode to which you wish to write.

ZERO TRAVEL(critical for velocity table to be fully functional)
	Zero Travel is used on all cars with ride height sensors or travel sensors.This is primarily used in all V2 controllers.  It is imperative for peak performance of the velocity table to Zero Travel.  Follow the prompt.

Note: car must be on level surface or setup table with driver tires set to operating pressure

	G Out Parameters - This panel controls the shock current when the ""G Out"" button is pressed and the duration for how long the effect is active.  The ""G Out"" settings override the normal shock current values, and are used when the vehicle is airborne (such as off a jump) to ensure a controlled landing.  This is only available on certain vehicles, and will not have any effect on any others.";

        /// <summary>
        /// Shown for tab index 4 when the vehicle's steering tab name equals
        /// ApplicationConstants.PTM. It describes a global offset table edited per corner, like the
        /// other percentage tables.
        /// </summary>
        public static String ptm = @"	The PTM tab allows you to edit the characteristics of your Performance Traction Management (PTM).

Setting Table
	This table indicates what percentage will be sent offset globally to the different settings -- darker shades indicating higher percentage is sent while lighter shades indicate less percentage.

Settings Edit Panel
	Each selectable box inside the G-Force Table contains four smaller boxes representing each corner of the vehicle.  The cells are arranged to match each whee: the top-left cell is the front-left wheel, the right-top cell is the front-right wheel, the bottom-left cell is the rear-left wheel, and the bottom-right cell is the rear-right wheel.  The current is set in each box by changing the percentage in the Settings Edit Panel. The percentage selected here represents the overall percentage of available current set in the “Shock Calibration Table”. Shades of grey directly correlate to the shock calibration table.  Always remember to hit update to save in the cell you are editing.";

        /// <summary>
        /// Shown for tab index 4 when the steering tab name equals ApplicationConstants.EXHAUST.
        /// Only cells 0 through 3 are described, with speed bands of up to 5, 6 to 30, 31 to 50 and
        /// above 50 mph. The upper corners hold the TPS minimum and maximum and the lower corners
        /// hold the speed limits.
        /// </summary>
        public static String exhaust = @"	The Exhaust tab allows you to edit the opening and closing of your exhaust valves.  Only cells 0 through 3 are used, and their ranges are described below.
	Cell 0 covers speeds up to 5 mph.
	Cell 1 covers speeds from 6 mph to 30 mph.
	Cell 2 covers speeds from 31 mph to 50 mph.
	Cell 3 covers speeds above 50 mph.
The upper corners of each cell represent the TPS (Throttle Position Sensor) minimum and maximum percentage, and the lower corners are the speed minimum and maximum.

Note: we strongly recommend that you study the values in your original .pdts file to understand how this table works before making any changes.";

        /// <summary>
        /// Shown for tab index 4 when the steering tab name equals ApplicationConstants.EXH_MIST.
        /// It repeats the exhaust cell bands from the exhaust string, so a change to those bands
        /// must be made in both. It adds the mister in cell 6, whose lower left value is a charge
        /// air temperature in Celsius and whose lower right value is ignored.
        /// </summary>
        public static String exh_mist = @"	The Exhaust/Mister tab allows you to control your exhaust valves and the Mister system.

	Cells 0 through 3 are used for exhaust control, and their ranges are described below.
	Cell 0 covers speeds up to 5 mph.
	Cell 1 covers speeds from 6 mph to 30 mph.
	Cell 2 covers speeds from 31 mph to 50 mph.
	Cell 3 covers speeds above 50 mph.
The upper corners of each of these cells represent the TPS (Throttle Position Sensor) minimum and maximum percentage, and the lower corners are the speed minimum and maximum.

	The Mister system is designed to reduce intercooler discharge temperatures by spraying water across the intercooler core when active.  The Mister uses Cell 6 only.  In this cell, the upper left and right values represent the TPS (Throttle Position Sensor) minimum and maximum percentages, the lower left value is the CAT (Charge Air Temp) value in Celsius, and the lower right value is ignored.

Note: we strongly recommend that you study the values in your original .pdts file to understand how this table works before making any changes.";

        /// <summary>
        /// Shown for tab index 4 when the steering tab name equals ApplicationConstants.TRIM_SW.
        /// The text treats 50% as no change, so a value v shifts current by v minus 50 percent. For
        /// example, 70 adds 20%, 0 subtracts 50% and 100 adds 50%. Without the optional switch,
        /// only cell 5, the centre cell, is used.
        /// </summary>
        public static String trim_sw = @"	The Trim Switch tab is used as a global offset for the shock calibration table, enabling the user to add or subtract current in percentage values.  The upper left and right cells represent the front shocks and the lower left and right cells represent the rear shocks.

	This table is enabled by an optional 11-position switch.  If the switch is not installed, the system will use only Cell 5 (the center cell).

Please note: a 50% value represents zero change, a 0% value will subtract 50% of the current to the shocks and a 100% value will add 50% to the shock current.";
    }
}
