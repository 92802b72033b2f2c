namespace TravelSchedule2
{
	/// <summary>
	/// フォーム間で受け渡す値
	/// </summary>
	public static class Property
	{
		/// <summary>
		/// 作業中の旅行行程ファイルのパス（空なら新規作成モード）
		/// </summary>
		public static string FilePath = "";
		/// <summary>
		/// 旅行行程ファイルの保存場所
		/// </summary>
		public static string FileDir = "";
		/// <summary>
		/// 宿泊情報（駅、宿泊先、TEL）
		/// </summary>
		public static string[] StayData;
		/// <summary>
		/// Form5で宿泊情報が確定されたか（編集時は呼び出し前にtrue）
		/// </summary>
		public static bool StayEdited;
		/// <summary>
		/// 宿泊する駅
		/// </summary>
		public static string StayStation;
	}
}
