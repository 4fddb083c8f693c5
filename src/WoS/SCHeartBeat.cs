/*
 * A server-to-client heartbeat packet with the fixed id 2 and no fields, so Clear has nothing to
 * reset.
 */
using ProtoBuf;

namespace WoS
{
    /// <summary>
    /// 服务器心跳返回包。
    /// </summary>
    [ProtoContract(Name = @"SCHeartBeat")]
    public class SCHeartBeat : PacketBase
    {
        public override int Id
        {
            get
            {
                return 2;
            }
        }

        public override PacketType PacketType
        {
            get
            {
                return PacketType.ServerToClient;
            }
        }

        public override void Clear()
        {
        }
    }
}
