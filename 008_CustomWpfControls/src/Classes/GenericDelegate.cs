/*
 * Describes a method that takes one item of type T and returns nothing.
 */
namespace CustomWpfControls.Classes
{
    public delegate void GenericDelegate<T>(T item);
}
