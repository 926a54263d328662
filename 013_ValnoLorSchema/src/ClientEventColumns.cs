/*
 * Holds string constants naming table columns, each value identical to its own identifier.
 */
namespace ValnoLor.Schema
{
    public static class ClientEventColumns
    {
        public const string ArbMarker = "ArbMarker";
        public const string ArbMarkerTick = "ArbMarkerTick";
        public const string LastRoiDiff = "LastRoiDiff";
        public const string LastRoiChangeTime = "LastRoiChangeTime";
    }
}
