/*
 * Delegate type for handlers that take a DoEvents flag and a head index.
 */
namespace LANLALOR.EvmeLio
{
	public delegate void SetPlaylistHandler(bool enabledDoEvents , int headIndex);
}
