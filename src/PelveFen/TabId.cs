/*
 * Lists twelve tab identifiers, numbered 0 to 11 in declaration order.
 */
namespace PelveFen
{
    internal enum TabId
    {
        GFORCE,
        BRAKE,
        ACCEL,
        SPEED,
        STEERING,
        EXHAUST,
        EXH_MIST,
        PTM,
        TRIM,
        SHOCK_CAL,
        VELOCITY,
        SETTINGS
    };
}
