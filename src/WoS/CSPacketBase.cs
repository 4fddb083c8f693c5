/*
 * Abstract base for packets the client sends: it fixes PacketType to ClientToServer and leaves
 * everything else, including protobuf extension storage, to PacketBase.
 */
using ProtoBuf;

namespace WoS
{
    /// <summary>
    /// 客户端发送包基类。
    /// </summary>
    public abstract class CSPacketBase : PacketBase
    {
        /// <summary>
        /// 初始化客户端发送包类的新实例。
        /// </summary>
        protected CSPacketBase()
        {

        }


        /// <summary>
        /// 获取数据包类型。
        /// </summary>

        public override PacketType PacketType
        {
            get
            {
                return PacketType.ClientToServer;
            }
        }
    }
}
