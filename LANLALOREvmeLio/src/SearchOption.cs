namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// リスト検索オプション用
	/// </summary>
	public enum SearchOption
	{
		/// <summary>タイトル</summary>
		Title,
		/// <summary>アーティスト</summary>
		Artist,
		/// <summary>パス</summary>
		Path
	}    
}
