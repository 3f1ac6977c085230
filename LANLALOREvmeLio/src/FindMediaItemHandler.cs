/*
 * Delegate type for handlers that receive a sender and a found MediaInfo.
 */
using WMPLib;

namespace LANLALOR.EvmeLio
{
	public delegate void FindMediaItemHandler(object sender, MediaInfo mediaInfo);
}
