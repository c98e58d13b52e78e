/// <summary>
/// Declares an empty class with no members or behavior of its own.
/// </summary>
public class UnityAdsInitializationError
{
}
