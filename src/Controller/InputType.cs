/*
 * Input types; Joystick, value zero, is the only one.
 */
namespace Fenratro.Controller
{
    public enum InputType
    {
        Joystick,
    }
}
