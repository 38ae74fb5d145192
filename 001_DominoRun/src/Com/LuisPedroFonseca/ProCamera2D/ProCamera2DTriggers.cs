/*
 * Enumerations for a trigger shape (circle or rectangle) and an on/off rails mode.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerShape { CIRCLE, RECTANGLE }
    public enum TriggerRailsMode { Disable, Enable }
    
}
