/*
 * Sign relation with explicit values: -1 inverted, 0 fixed, 1 same.
 */
namespace ValnoLor.Calculate.Common.Market
{
    public enum SignEnum
    {
        Inverted=-1,
        Fixed=0,
        Same=1,
    }
}
