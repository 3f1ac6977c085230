namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// IKeyCommand の概要の説明です。
	/// </summary>
	/// 
	public interface IKeyCommand
	{
		void Execute();
	}
}
