/*
 * Names three kinds of live update: initialisation, update and keep-alive.
 */
namespace ValnoLor.LightWeightModel.Transport
{
    public enum LiveUpdateTypeEnum
    {
        Init,
        Update,
        KeepAlive
    }
}
