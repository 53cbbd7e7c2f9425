namespace Valdelio.AtgManagers
{
    /// <summary>
    /// Relay locations, the same numbers the sensor manager filters by (cSensorManager.Synchronize).
    /// </summary>
    public static class VectorConstants
    {
        public const long VECTOR_LOCATION_EXTERNAL_OM4 = 1;
        public const long VECTOR_LOCATION_EXTERNAL_OM4_AUX1 = 2;
        public const long VECTOR_LOCATION_EXTERNAL_OM4_AUX2 = 3;
        public const long VECTOR_LOCATION_INTERNAL_OM3 = 4;
        public const long VECTOR_LOCATION_EXTERNAL_OM3 = 5;
        public const long VECTOR_LOCATION_INTERNAL_PS1_OM = 11;
        public const long VECTOR_LOCATION_INTERNAL_PS2_OM = 12;
    }
}
