/*
 * Header base shared by network packets: it holds a packet id and length, lets subclasses fix the
 * packet type, and can be reset for reuse through IReference.Clear.
 */
using GameFramework;
using GameFramework.Network;

namespace WoS
{
    /// <summary>
    /// 网络消息包包头基类。
    /// </summary>
    public abstract class PacketHeaderBase : IPacketHeader, IReference
    {
        /// <summary>
        /// 初始化网络消息包包头基类的新实例。
        /// </summary>
        protected PacketHeaderBase()
        {
            Id = 0;
            PacketLength = 0;
        }

        /// <summary>
        /// 获取网络消息包编号。
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// 获取网络消息包长度。
        /// </summary>
        public int PacketLength
        {
            get;
            set;
        }

        /// <summary>
        /// 获取数据包类型
        /// </summary>
        public abstract PacketType PacketType
        {
            get;
        }

        /// <summary>
        /// 网络消息包包头是否有效。
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A fresh or cleared header is invalid because Id is 0; it becomes valid once Id
                // is positive, the length is non-negative and the type is not Undefined.
                return PacketType != PacketType.Undefined && Id > 0 && PacketLength >= 0;
            }
        }

        /// <summary>
        /// 清理网络消息包头。
        /// </summary>
        public void Clear()
        {
            // Only Id and PacketLength are reset; PacketType comes from the subclass and needs no
            // reset.
            Id = 0;
            PacketLength = 0;
        }
    }
}
