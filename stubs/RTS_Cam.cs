// Stand-in for the RTS_Cam camera plug-in (not to be had here): Bullet.cs imports its namespace and uses nothing of it.
namespace RTS_Cam
{
    internal static class Placeholder
    {
    }
}
