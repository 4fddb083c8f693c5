/*
 * Handles the server heartbeat packet with protocol id 2 by casting it to SCHeartBeat and logging
 * its id; nothing else changes.
 */
using GameFramework;
using GameFramework.Event;
using GameFramework.Network;
using ProtoBuf;
using UnityGameFramework.Runtime;

namespace WoS
{
    /// <summary>
    /// 服务器心跳返回网络消息包处理器。
    /// </summary>
    public class SCHeartBeatHandler : PacketHandlerBase
    {
        public override int Id
        {
            get
            {
                return 2;
            }
        }

        public override void Handle(object sender, Packet packet)
        {
            SCHeartBeat packetImpl = (SCHeartBeat)packet;
            Log.Info("Receive packet '{0}'.", packetImpl.Id.ToString());
        }

    }
}
