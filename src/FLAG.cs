/// <summary>
/// Named flag numbers; only CLICK_DEAD, as 52, is declared.
/// </summary>
public enum FLAG {
	CLICK_DEAD = 52
}
