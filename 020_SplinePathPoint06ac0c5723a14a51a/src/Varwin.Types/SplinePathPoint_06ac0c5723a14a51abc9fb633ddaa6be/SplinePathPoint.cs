using Varwin.Public;

namespace Varwin.Types.SplinePathPoint_06ac0c5723a14a51abc9fb633ddaa6be
{
    // The object's own component; the path point's work is done by its SplinePathPointSharedBehaviour.
    public class SplinePathPoint : VarwinObject
    {
    }
}
