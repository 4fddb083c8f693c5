// Replacement of the game framework's Unity components (UnityGameFramework.Runtime): the component registry,
// base, events, FSMs, procedures, data tables, data nodes, settings, sound and localization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using GameFramework;
using GameFramework.DataNode;
using GameFramework.DataTable;
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using GameFramework.Resource;
using GameFramework.Sound;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public static class GameEntry
    {
        private static readonly List<GameFrameworkComponent> s_Components = new List<GameFrameworkComponent>();

        public static T GetComponent<T>() where T : GameFrameworkComponent
        {
            return s_Components.OfType<T>().LastOrDefault(c => c != null);
        }

        internal static void Register(GameFrameworkComponent component)
        {
            // A second component of a type replaces the first here; Unity Game Framework keeps the
            // first and logs an error.
            s_Components.RemoveAll(c => c == null || c.GetType() == component.GetType());
            s_Components.Add(component);
        }
    }

    public abstract class GameFrameworkComponent : MonoBehaviour
    {
        protected virtual void Awake()
        {
            GameEntry.Register(this);
        }
    }

    public sealed class BaseComponent : GameFrameworkComponent
    {
        public void PauseGame()
        {
            Time.timeScale = 0f;
        }

        public void ResumeGame()
        {
            // Resuming always sets the scale to 1, while the framework restores the game speed
            // saved when it paused.
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// Fire queues an event; Update hands each queued event, in order, to a copy of its handler list.
    /// </summary>
    public sealed class EventComponent : GameFrameworkComponent
    {
        private readonly Dictionary<int, List<EventHandler<GameEventArgs>>> m_Handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();
        private readonly Queue<(object, GameEventArgs)> m_Events = new Queue<(object, GameEventArgs)>();

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (!m_Handlers.TryGetValue(id, out List<EventHandler<GameEventArgs>> list))
            {
                m_Handlers[id] = list = new List<EventHandler<GameEventArgs>>();
            }
            list.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (m_Handlers.TryGetValue(id, out List<EventHandler<GameEventArgs>> list))
            {
                list.Remove(handler);
            }
        }

        public void Fire(object sender, GameEventArgs e)
        {
            m_Events.Enqueue((sender, e));
        }

        private void Update()
        {
            while (m_Events.Count > 0)
            {
                (object sender, GameEventArgs e) = m_Events.Dequeue();
                if (m_Handlers.TryGetValue(e.Id, out List<EventHandler<GameEventArgs>> list))
                {
                    foreach (EventHandler<GameEventArgs> handler in list.ToArray())
                    {
                        handler(sender, e);
                    }
                }
            }
        }
    }

    public sealed class FsmComponent : GameFrameworkComponent
    {
        private readonly List<FsmBase> m_Fsms = new List<FsmBase>();

        public IFsm<T> CreateFsm<T>(string name, T owner, params FsmState<T>[] states) where T : class
        {
            var fsm = new Fsm<T>(owner, states);
            m_Fsms.Add(fsm);
            return fsm;
        }

        public bool DestroyFsm<T>(IFsm<T> fsm) where T : class
        {
            ((FsmBase)fsm).Shutdown();
            return m_Fsms.Remove((FsmBase)fsm);
        }

        private void Update()
        {
            foreach (FsmBase fsm in m_Fsms.ToArray())
            {
                if (!fsm.Destroyed)
                {
                    fsm.Update(Time.deltaTime, Time.unscaledDeltaTime);
                }
            }
        }
    }

    /// <summary>
    /// Runs the procedures as one FSM, entered on the first frame after every Start.
    /// </summary>
    public sealed class ProcedureComponent : GameFrameworkComponent
    {
        private sealed class ProcedureManager : IProcedureManager
        {
        }

        private ProcedureBase[] m_Procedures;
        private Type m_Entrance;
        private IFsm<IProcedureManager> m_Fsm;

        /// <summary>
        /// What the scene holds: the available procedures and the type of the entrance one.
        /// </summary>
        public void SetProcedures(Type entrance, params ProcedureBase[] procedures)
        {
            m_Entrance = entrance;
            m_Procedures = procedures;
        }

        private void Update()
        {
            if (m_Fsm == null)
            {
                m_Fsm = GameEntry.GetComponent<FsmComponent>().CreateFsm("Procedure", (IProcedureManager)new ProcedureManager(), m_Procedures);
                ((Fsm<IProcedureManager>)m_Fsm).Enter(m_Entrance);
            }
        }
    }

    public sealed class DataTableComponent : GameFrameworkComponent
    {
        private sealed class DataTable<T> : IDataTable<T> where T : class, IDataRow, new()
        {
            private readonly List<T> m_Rows = new List<T>();

            public DataTable(string text)
            {
                foreach (string line in text.Split('\n').Select(l => l.TrimEnd('\r')))
                {
                    if (line.Trim().Length == 0 || line.StartsWith("#"))
                    {
                        continue;
                    }
                    T row = new T();
                    row.ParseDataRow(line);
                    m_Rows.Add(row);
                }
            }

            public int Count { get { return m_Rows.Count; } }

            public T GetDataRow(int id)
            {
                // Rows with a repeated Id are all kept and the first one wins here; the framework
                // refuses a second row with an Id it already holds.
                return m_Rows.Find(r => r.Id == id);
            }

            public T[] GetAllDataRows()
            {
                return m_Rows.ToArray();
            }
        }

        private readonly Dictionary<(Type, string), object> m_Tables = new Dictionary<(Type, string), object>();

        public IDataTable<T> GetDataTable<T>(string name = "") where T : IDataRow
        {
            return (IDataTable<T>)m_Tables.GetValueOrDefault((typeof(T), name));
        }

        /// <summary>
        /// Reads a table of rows of T from its asset, one row a line; empty lines and lines starting with '#' are left out.
        /// </summary>
        public IDataTable<T> CreateDataTable<T>(string name, string dataTableAssetName) where T : class, IDataRow, new()
        {
            var table = new DataTable<T>(AssetFile.ReadText(dataTableAssetName));
            m_Tables[(typeof(T), name)] = table;
            return table;
        }
    }

    public sealed class DataNodeComponent : GameFrameworkComponent
    {
        private sealed class Node : IDataNode
        {
            private readonly List<Node> m_Children = new List<Node>();
            private Variable m_Data;

            public Node(string name)
            {
                Name = name;
            }

            public string Name { get; }

            public T GetData<T>() where T : Variable { return (T)m_Data; }

            public void SetData(Variable data) { m_Data = data; }

            public IDataNode GetChild(string name) { return m_Children.Find(c => c.Name == name); }

            public IDataNode GetOrAddChild(string name)
            {
                IDataNode child = GetChild(name);
                if (child == null)
                {
                    m_Children.Add((Node)(child = new Node(name)));
                }
                return child;
            }

            public IDataNode[] GetAllChild() { return m_Children.ToArray(); }

            public void RemoveChild(string name) { m_Children.RemoveAll(c => c.Name == name); }
        }

        private readonly Node m_Root = new Node("<Root>");

        private static string[] Split(string path)
        {
            return path.Split(new[] { '.', '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public IDataNode GetNode(string path, IDataNode node = null)
        {
            IDataNode current = node ?? m_Root;
            foreach (string name in Split(path))
            {
                current = current?.GetChild(name);
            }
            return current;
        }

        public IDataNode GetOrAddNode(string path, IDataNode node = null)
        {
            IDataNode current = node ?? m_Root;
            foreach (string name in Split(path))
            {
                current = current.GetOrAddChild(name);
            }
            return current;
        }

        public T GetData<T>(string path, IDataNode node = null) where T : Variable
        {
            return GetNode(path, node)?.GetData<T>();
        }

        public void SetData<T>(string path, T data, IDataNode node = null) where T : Variable
        {
            GetOrAddNode(path, node).SetData(data);
        }
    }

    public sealed class VarInt : Variable<int>
    {
        public static implicit operator VarInt(int value) { return new VarInt { Value = value }; }

        public static implicit operator int(VarInt value) { return value.Value; }
    }

    public sealed class VarTransform : Variable<Transform>
    {
        public static implicit operator VarTransform(Transform value) { return new VarTransform { Value = value }; }

        public static implicit operator Transform(VarTransform value) { return value.Value; }
    }

    public sealed class VarMaterial : Variable<Material>
    {
        public static implicit operator VarMaterial(Material value) { return new VarMaterial { Value = value }; }

        public static implicit operator Material(VarMaterial value) { return value.Value; }
    }

    /// <summary>
    /// Settings kept in a JSON file under Application.persistentDataPath: read when the component wakes, written by Save.
    /// Objects are stored field by field, private fields included, and come back as fresh copies.
    /// </summary>
    public sealed class SettingComponent : GameFrameworkComponent
    {
        private Dictionary<string, string> m_Settings = new Dictionary<string, string>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "GameFrameworkSetting.json"); } }

        protected override void Awake()
        {
            base.Awake();
            if (File.Exists(FilePath))
            {
                m_Settings = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath));
            }
        }

        public int GetInt(string settingName, int defaultValue = 0)
        {
            return m_Settings.TryGetValue(settingName, out string value) ? int.Parse(value) : defaultValue;
        }

        public void SetInt(string settingName, int value)
        {
            m_Settings[settingName] = value.ToString();
        }

        public T GetObject<T>(string settingName) where T : class
        {
            if (!m_Settings.TryGetValue(settingName, out string value))
            {
                return null;
            }
            JsonNode json = JsonNode.Parse(value);
            object obj = RuntimeHelpers.GetUninitializedObject(typeof(T));
            foreach (FieldInfo field in Fields(typeof(T)).Where(f => json[f.Name] != null))
            {
                field.SetValue(obj, json[field.Name].Deserialize(field.FieldType));
            }
            return (T)obj;
        }

        public void SetObject<T>(string settingName, T obj)
        {
            var json = new JsonObject();
            foreach (FieldInfo field in Fields(typeof(T)))
            {
                json[field.Name] = JsonSerializer.SerializeToNode(field.GetValue(obj), field.FieldType);
            }
            m_Settings[settingName] = json.ToJsonString();
        }

        private void OnApplicationQuit()
        {
            Save();
        }

        public void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(m_Settings));
        }

        private static FieldInfo[] Fields(Type type)
        {
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }

    public sealed class SoundGroup : ISoundGroup
    {
        public string Name { get; internal set; }

        public bool Mute { get; set; }

        /// <summary>
        /// The asset of the sound this group played last; it sounds only while the group is not muted.
        /// </summary>
        public string Playing { get; internal set; }
    }

    /// <summary>
    /// No audio device here: a group keeps what it plays and whether it is muted.
    /// </summary>
    public sealed class SoundComponent : GameFrameworkComponent
    {
        private readonly List<SoundGroup> m_Groups = new List<SoundGroup>();
        private int m_Serial;

        public bool AddSoundGroup(string soundGroupName)
        {
            // Repeated names are added again and true is always returned; the framework returns
            // false for a group name it already has.
            m_Groups.Add(new SoundGroup { Name = soundGroupName });
            return true;
        }

        public ISoundGroup GetSoundGroup(string soundGroupName)
        {
            return m_Groups.Find(g => g.Name == soundGroupName);
        }

        public ISoundGroup[] GetAllSoundGroups()
        {
            return m_Groups.ToArray();
        }

        public int PlaySound(string soundAssetName, string soundGroupName, object userData = null)
        {
            // Nothing is loaded or heard: the name is stored at once, and an unknown group throws
            // NullReferenceException; the framework loads the sound asset asynchronously.
            m_Groups.Find(g => g.Name == soundGroupName).Playing = soundAssetName;
            return ++m_Serial;
        }
    }

    public sealed class LocalizationComponent : GameFrameworkComponent
    {
        private readonly Dictionary<string, string> m_Dictionary = new Dictionary<string, string>();

        /// <summary>
        /// Reads the dictionary asset: String elements with a Key and a Value.
        /// </summary>
        public void LoadDictionary(string dictionaryName, string dictionaryAssetName, object userData)
        {
            XElement[] strings = XDocument.Parse(AssetFile.ReadText(dictionaryAssetName)).Descendants("String").ToArray();
            foreach (XElement s in strings)
            {
                m_Dictionary[(string)s.Attribute("Key")] = (string)s.Attribute("Value");
            }
            // The dictionary is read at once and only logged; the framework loads it
            // asynchronously and fires a LoadDictionarySuccessEventArgs event, which this stub
            // never fires.
            Log.Info("Load dictionary '{0}' OK: {1} strings.", dictionaryName, strings.Length);
        }
    }
}
