/*
 * Lists four named states, numbered from zero in declaration order.
 */
namespace Orbital_Arena
{
    public enum ScreenState
    {
        /// <summary>
        /// Value zero, so an unassigned field of this type holds this state.
        /// </summary>
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
