/*
 * Concrete header for client-sent packets; reporting ClientToServer lets it pass the packet-type
 * part of PacketHeaderBase.IsValid, leaving only the Id and length checks.
 */
using GameFramework;
using GameFramework.Network;

namespace WoS
{
    public sealed class CSPacketHeader : PacketHeaderBase
    {
        public CSPacketHeader() : base()
        {
        }
        /// <summary>
        /// 获取数据包类型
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
