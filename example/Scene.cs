/*
 * Sets up in code the objects the game expects at load: named layers, the framework components on
 * one root with their entity, UI and sound groups, the procedures, the Pay component wired to
 * LorbetraPay, a camera and a ground collider.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityGameFramework.Runtime;

namespace WoS.Example
{
    /// <summary>
    /// Builds in code what the game's Unity scene would hold: the framework's components with WoS.GameEntry,
    /// the LorbetraPay object, the main camera looking down on the field and the ground.
    /// </summary>
    public static class Scene
    {
        public static void Build()
        {
            SceneManager.Reset();
            // Registers each Layer value under its own name and number, so lookups by name through
            // LayerMask find them.
            foreach (Layer layer in Enum.GetValues<Layer>())
            {
                LayerMask.Define((int)layer, layer.ToString());
            }

            GameObject root = new GameObject("GameFramework");
            root.AddComponent<BaseComponent>();
            root.AddComponent<EventComponent>();
            EntityComponent entity = root.AddComponent<EntityComponent>();
            foreach (string group in new[] { "Slots", "PlayerStickman", "BotStickman", "MenuStickman", "Arrows", "SoldierCanvas", "Spell", "Effect" })
            {
                entity.AddEntityGroup(group);
            }
            root.AddComponent<UIComponent>().AddUIGroup("Default");
            root.AddComponent<DataTableComponent>();
            root.AddComponent<DataNodeComponent>();
            root.AddComponent<SettingComponent>();
            SoundComponent sound = root.AddComponent<SoundComponent>();
            foreach (string group in new[] { "Music", "Sound", "UISound" })
            {
                sound.AddSoundGroup(group);
            }
            root.AddComponent<FsmComponent>();
            root.AddComponent<ProcedureComponent>().SetProcedures(typeof(ProcedureMenu), new ProcedureMenu(), new ProcedureMain());
            root.AddComponent<LocalizationComponent>();
            PayComponent pay = root.AddComponent<PayComponent>();
            // Added after every component its Start looks up.
            root.AddComponent<GameEntry>();

            // The scene's reference from the Pay component to the LorbetraPay object, as Unity's serializer sets it.
            LorbetraPay lorbetraPay = new GameObject("LorbetraPay").AddComponent<LorbetraPay>();
            // The field is found by name; if PayComponent had no such field, GetField would return
            // null and SetValue would throw.
            typeof(PayComponent).GetField("m_LorbetraPay", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pay, lorbetraPay);

            GameObject camera = new GameObject("Main Camera");
            camera.AddComponent<Camera>();
            camera.transform.position = new Vector3(1.5f, 10f, -7f);
            // Pitched 90 degrees, the camera looks straight down from height 10, so a tap's ray
            // falls onto the ground.
            camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

            GameObject ground = new GameObject("Ground") { layer = (int)Layer.Ground };
            BoxCollider box = ground.AddComponent<BoxCollider>();
            // A 100 by 100 slab one unit deep whose top face lies at y = 0.
            box.center = new Vector3(0f, -0.5f, 0f);
            box.size = new Vector3(100f, 1f, 100f);
        }
    }
}
