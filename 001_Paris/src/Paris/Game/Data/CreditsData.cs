namespace Paris.Game.Data
{
	/// <summary>
	/// The names shown by the credits menu (TEAM, one category per page) and found by its terminal
	/// search (BACKERS).
	/// </summary>
	public static class CreditsData
	{
		public struct CreditInfo
		{
			public string Name;
			/// <summary>
			/// A title line, drawn in the accent colour.
			/// </summary>
			public bool Title;

			public CreditInfo(string i_sName, bool i_bTitle)
			{
				Name = i_sName;
				Title = i_bTitle;
			}
		}

		public struct CreditCategory
		{
			public string CategoryName;
			public CreditInfo[] Info;
			public string[] Names;

			public CreditCategory(string i_sCategoryName, CreditInfo[] i_info)
			{
				CategoryName = i_sCategoryName;
				Info = i_info;
				Names = new string[i_info.Length];
				for (int i = 0; i < i_info.Length; i++)
					Names[i] = i_info[i].Name;
			}

			public CreditCategory(string i_sCategoryName, string[] i_names)
			{
				CategoryName = i_sCategoryName;
				Names = i_names;
				Info = new CreditInfo[i_names.Length];
				for (int i = 0; i < i_names.Length; i++)
					Info[i] = new CreditInfo(i_names[i], false);
			}
		}

		public static readonly CreditCategory[] TEAM = new CreditCategory[]
		{
			new CreditCategory("MelraZo", new CreditInfo[]
			{
				new CreditInfo("Developed by", true),
				new CreditInfo("MelraZo", false),
			}),
		};

		public static readonly CreditCategory[] BACKERS = new CreditCategory[]
		{
			new CreditCategory("Backers", new string[] { "MelraZo" }),
		};
	}
}
