/// <summary>
/// Serializable condition: a kind name, two flag numbers and two messages.
/// </summary>
[System.Serializable]
public class Condition {
	public string kind;
	public int flag;
	public int flag_on;
	public string message;
	public string messageJ;
}
