/// <summary>
/// Declares an empty internal class that has no members.
/// </summary>
internal class Module1
{
}
