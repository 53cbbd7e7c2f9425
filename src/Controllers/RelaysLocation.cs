/*
 * Names the relay location numbers by casting each long VectorConstants value to int, so a stored
 * location and its constant stay one number. Values 6 to 10 have no name here.
 */
using Valdelio.AtgManagers;

namespace Valdelio.Controllers
{
    /// <summary>
    /// Relay locations stored in relays_settings.location, the numbers the gauge managers use.
    /// </summary>
    public enum RelaysLocation
    {
        EXTERNAL_OM4 = (int)VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4,
        EXTERNAL_OM4_2 = (int)VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX1,
        EXTERNAL_OM4_3 = (int)VectorConstants.VECTOR_LOCATION_EXTERNAL_OM4_AUX2,
        LX_CABINET = (int)VectorConstants.VECTOR_LOCATION_INTERNAL_OM3,
        EXTERNAL_CABINET = (int)VectorConstants.VECTOR_LOCATION_EXTERNAL_OM3,
        GLOBAL_RELAYS = (int)VectorConstants.VECTOR_LOCATION_INTERNAL_PS1_OM,
        GLOBAL_RELAYS_PB2 = (int)VectorConstants.VECTOR_LOCATION_INTERNAL_PS2_OM
    }
}
