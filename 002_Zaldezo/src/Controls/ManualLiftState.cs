/*
 * Base type for the manual lift states; it adds nothing to SmartLiftState.
 */
namespace Zaldezo.Controls
{
    public class ManualLiftState : SmartLiftState
    {
    }
}
