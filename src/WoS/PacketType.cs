/*
 * Byte-backed enum for packet direction, with Undefined as the zero default.
 */
namespace WoS
{
    public enum PacketType : byte
    {
        Undefined,
        ClientToServer,
        ServerToClient,
    }
}
