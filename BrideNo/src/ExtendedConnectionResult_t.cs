/*
 * Reports whether a connection succeeded or failed for lack of subsystems or routes.
 */
namespace BrideNo
{
    public enum ExtendedConnectionResult_t
    {
        ConnectionSuccessful = 0,
        FailedNoSubsystems = 1,
        FailedNoRoutes = 2,
    }
}
