/*
 * Lay combinations pair participant one, two or three with bookie one or two.
 */
namespace ValnoLor.Common.Constants
{
    public enum LayEnum
    {
        None = 0,
        Participant1Bookie1,
        Participant2Bookie1,
        Participant1Bookie2,
        Participant2Bookie2,
        Participant3Bookie1,
        Participant3Bookie2,
    }
}
