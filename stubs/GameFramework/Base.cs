// Replacement of the game framework's core types (namespace GameFramework and its parts): logging, references,
// variables, events, entities, data nodes, data tables, sound groups, network packets and asset files.
using System;
using System.IO;

namespace GameFramework
{
    public static class Log
    {
        /// <summary>
        /// Every message goes through string.Format and always reaches the Unity console, so braces
        /// in a message with no arguments throw FormatException; the framework's Log passes such a
        /// message as it is and drops calls unless its logging symbols are defined.
        /// </summary>
        public static void Info(string format, params object[] args) { UnityEngine.Debug.Log(string.Format(format, args)); }

        public static void Warning(string format, params object[] args) { UnityEngine.Debug.LogWarning(string.Format(format, args)); }

        public static void Error(string format, params object[] args) { UnityEngine.Debug.LogError(string.Format(format, args)); }
    }

    public interface IReference
    {
        void Clear();
    }

    public abstract class Variable
    {
        public abstract object GetValue();
    }

    public abstract class Variable<T> : Variable
    {
        public T Value { get; set; }

        public override object GetValue()
        {
            return Value;
        }
    }
}

namespace GameFramework.Resource
{
    public static class AssetFile
    {
        /// <summary>
        /// The text of an asset, by its path relative to the program's folder.
        /// </summary>
        public static string ReadText(string assetName)
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, assetName));
        }
    }
}

namespace GameFramework.Event
{
    public abstract class GameEventArgs : EventArgs, IReference
    {
        public abstract int Id { get; }

        public abstract void Clear();
    }
}

namespace GameFramework.Entity
{
    public interface IEntity
    {
        int Id { get; }

        object Handle { get; }
    }

    public interface IEntityGroup
    {
        IEntity[] GetAllEntities();
    }
}

namespace GameFramework.DataNode
{
    public interface IDataNode
    {
        string Name { get; }

        T GetData<T>() where T : Variable;

        void SetData(Variable data);

        IDataNode GetChild(string name);

        IDataNode GetOrAddChild(string name);

        IDataNode[] GetAllChild();

        void RemoveChild(string name);
    }
}

namespace GameFramework.DataTable
{
    public interface IDataRow
    {
        int Id { get; }

        void ParseDataRow(string dataRowText);
    }

    public interface IDataTable<T> where T : IDataRow
    {
        int Count { get; }

        T GetDataRow(int id);

        T[] GetAllDataRows();
    }
}

namespace GameFramework.Sound
{
    public interface ISoundGroup
    {
        string Name { get; }

        bool Mute { get; set; }
    }
}

namespace GameFramework.Network
{
    public abstract class Packet : IReference
    {
        public abstract int Id { get; }

        public abstract void Clear();
    }

    public interface IPacketHandler
    {
        int Id { get; }

        void Handle(object sender, Packet packet);
    }

    public interface IPacketHeader
    {
        int PacketLength { get; }
    }
}
