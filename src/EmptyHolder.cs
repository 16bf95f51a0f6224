/// <summary>
/// An internal class with no members, fields or methods.
/// </summary>
internal class EmptyHolder
{
}
