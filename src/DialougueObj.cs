/// <summary>
/// One page of a dialogue, read from a row of "Dialougue Data"; the pages of one id are kept in
/// sheet order.
/// </summary>
public class DialougueObj {
	public string id;
	public int seq;
	public string text;
	public string desc;
}
