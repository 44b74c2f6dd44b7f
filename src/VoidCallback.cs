/*
 * Defines a delegate type for parameterless methods that return nothing.
 */
namespace App
{
    public delegate void VoidCallback();
}
