using System;
using System.Windows.Forms;

namespace TravelSchedule2
{
	/// <summary>
	/// アプリケーションのエントリポイント
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// 起動時に開く旅行行程ファイル（Form1_Activatedで読み込み後に空にする）
		/// </summary>
		public static string file = "";

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// ファイルを関連付けで開いた場合は、そのパスが第一引数で渡される
			if (args.Length > 0)
			{
				file = args[0];
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}
	}
}
