/*
 * Target area kinds: three line forms, a fan, and two ring forms.
 */
namespace Fenratro.Data
{
    public enum TargetArea
    {
        Line,
        LineGroup,
        LineCharge,
        Fan,
        Ring,
        RingGroup,
    }
}
