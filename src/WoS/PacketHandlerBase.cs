using GameFramework.Network;

namespace WoS
{
    /// <summary>
    /// 网络消息包处理器基类。
    /// </summary>
    public abstract class PacketHandlerBase : IPacketHandler
    {
        /// <summary>
        /// 获取网络消息包协议号。
        /// </summary>
        public abstract int Id
        {
            // Returns the protocol number of the packet type it handles, for example 2 in
            // SCHeartBeatHandler.
            get;
        }

        /// <summary>
        /// 网络消息包处理。
        /// </summary>
        /// <param name="sender">消息包来源。</param>
        /// <param name="packet">消息包。</param>
        public abstract void Handle(object sender, Packet packet);
    }
}
