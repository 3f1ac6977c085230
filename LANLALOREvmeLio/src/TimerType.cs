using System;

namespace LANLALOR.EvmeLio
{
	/// <summary>
	/// MediaControllerで使用するタイマーの種類
	/// </summary>
	[Serializable]
	public enum TimerType
	{
		/// <summary>再生</summary>		
		Play = 1,
		/// <summary>停止</summary>
		Stop
	}
}
