namespace DDZ
{
	/// <summary>
	/// The table's enableBaseCardItem flag: 1 opens the base-card item, as the tables compare it.
	/// </summary>
	public enum EnableBaseCardItem
	{
		Open = 1
	}
}
