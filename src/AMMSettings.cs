public class AMMSettings
{
	/// <summary>
	/// A const, so referencing assemblies embed this value at compile time.
	/// </summary>
	public const string VERSION_NUMBER = "1.6";
}
