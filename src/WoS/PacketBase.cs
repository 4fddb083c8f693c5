/*
 * Abstract root for game packets: it adds a PacketType that subclasses must supply, and it
 * implements protobuf-net's IExtensible so extension data has a place to live.
 */
using GameFramework;
using GameFramework.Network;
using ProtoBuf;

namespace WoS
{
    /// <summary>
    /// 游戏封包数据基类
    /// </summary>
    public abstract class PacketBase : Packet, IExtensible
    {
        private IExtension m_ExtensionObject;

        /// <summary>
        /// 初始化游戏封包数据类的新实例。
        /// </summary>
        public PacketBase()
        {
            m_ExtensionObject = null;
        }

        /// <summary>
        /// 获取数据包类型。
        /// </summary>

        public abstract PacketType PacketType
        {
            get;
        }

        /// <summary>
        /// Extensible.GetExtensionObject creates the extension only when createIfMissing is true
        /// and stores it in m_ExtensionObject through the ref.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref m_ExtensionObject, createIfMissing);
        }
    }
}
