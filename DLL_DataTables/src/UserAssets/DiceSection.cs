namespace DLL_DataTables.UserAssets
{
	public enum DiceSection
	{
		Low, // 1~6
		Middle, // 7~12
		/// <summary>
		/// Upper bound 10000 as the range comment states.
		/// </summary>
		High, // 13 ~ 10000
		Special, // 일반주사위에 해당 안되는 특수주사위
		All
	}
}
