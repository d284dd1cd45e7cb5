/// <summary>
/// A story knot that Utils.FillCreateBlockMap turns into a flowchart block: its key names the
/// block and its depth places it.
/// </summary>
public class Knot
{
	public string key;
	public int depth;
}
