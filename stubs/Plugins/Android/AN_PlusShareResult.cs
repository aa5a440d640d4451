// Stand-in for the Android plug-in's share result: whether the share went through.
public class AN_PlusShareResult
{
	bool succeeded;

	public AN_PlusShareResult(bool succeeded) { this.succeeded = succeeded; }

	public bool IsSucceeded { get { return succeeded; } }
}
