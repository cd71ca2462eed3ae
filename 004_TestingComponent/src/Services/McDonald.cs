// Hidden strings of UserService: the texts given to Encode are hidden and the way to read
// them is not in the project, so Encode returns blank text of its input's length.
namespace TestingComponent.Services
{
    internal static class McDonald
    {
        internal static string Encode(string text) { return new string('\0', text.Length); }
    }
}
