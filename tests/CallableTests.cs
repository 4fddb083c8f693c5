/*
 * Calls game parts directly, without the screen: Android messages sent through Run, a heartbeat
 * packet made with protobuf, packet headers, the dictionary loader and the web and UI helpers.
 * Results are read from the objects' fields and from the shared log.
 */
using System.IO;
using GameFramework.Network;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;
using Xunit;

namespace WoS.Tests
{
    /// <summary>
    /// What a caller other than the screen uses: Android's messages, packets, the dictionary and the utilities.
    /// </summary>
    public class CallableTests : GameTest
    {
        private sealed class UntypedHeader : PacketHeaderBase
        {
            public override PacketType PacketType
            {
                get { return PacketType.Undefined; }
            }
        }

        [Fact]
        public void AndroidMessagesSetTheFlagsTheUrlsAndTheLog()
        {
            LorbetraPay pay = GameObject.Find("LorbetraPay").GetComponent<LorbetraPay>();
            // The flag starts as the string "0"; the messages then set the ad strategy, the shop
            // flag and the URL list.
            Assert.Equal("0", pay.isShenHeBao);
            Run("android javaToU3d_isShowAD 2", "android javaToU3d_isShowShop 1", "android javaToU3d_setUrl a|b||c");
            Assert.Equal(2, pay.ADStrategy);
            Assert.Equal("1", pay.isShowShop);
            // The URL list splits on '|' and drops empty parts, so "a|b||c" gives three entries.
            Assert.Equal(new[] { "a", "b", "c" }, pay.ImaUrl);

            Run("android javaToU3d_GetGold 5");
            Assert.Contains("LorbetraPay javaToU3d_GetGold == 5", Log.ToString());
            // A gold message is logged and also leads to an error line.
            Assert.Contains("Error: LorbetraPay", Log.ToString());

            Run("android javaToU3d_isShowLog 0", "android javaToU3d_InitEnd");
            Assert.True(pay.isInit);
            Run("android javaToU3d_GetGold 6");
            // After isShowLog 0 a later gold message is not logged.
            Assert.DoesNotContain("GetGold == 6", Log.ToString());
        }

        [Fact]
        public void HeartBeatHandlerLogsAReceivedHeartBeat()
        {
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize(stream, new SCHeartBeat());
            stream.Position = 0;
            Packet packet = Serializer.Deserialize<SCHeartBeat>(stream);
            SCHeartBeatHandler handler = new SCHeartBeatHandler();
            handler.Handle(this, packet);
            Assert.Equal(packet.Id, handler.Id);
            // The handler keeps the packet's Id and logs its receipt.
            Assert.Contains("Receive packet '2'.", Log.ToString());
        }

        [Fact]
        public void PacketHeaderIsValidOnlyWithATypeAPositiveIdAndALength()
        {
            CSPacketHeader header = new CSPacketHeader();
            Assert.False(header.IsValid);
            header.Id = 1;
            Assert.True(header.IsValid);
            header.PacketLength = -1;
            Assert.False(header.IsValid);
            // Clear undoes the length of -1, so id 1 alone makes the header valid again; a header
            // whose type is Undefined is not valid even with id 1.
            header.Clear();
            header.Id = 1;
            Assert.True(header.IsValid);
            Assert.False(new UntypedHeader { Id = 1 }.IsValid);
        }

        [Fact]
        public void DictionaryLoadsByNameAndAnEmptyNameWarns()
        {
            LocalizationComponent localization = UnityGameFramework.Runtime.GameEntry.GetComponent<LocalizationComponent>();
            localization.LoadDictionary("Default");
            // The default dictionary loads one string and logs the count.
            Assert.Contains("Load dictionary 'Default' OK: 1 strings.", Log.ToString());
            localization.LoadDictionary(string.Empty);
            Assert.Contains("Warning: Dictionary name is invalid.", Log.ToString());
        }

        [Fact]
        public void WebUtilityEscapesAndUnescapes()
        {
            // A space becomes %20 and & becomes %26, and unescaping restores the text.
            Assert.Equal("a%20b%26c", WebUtility.EscapeString("a b&c"));
            Assert.Equal("a b&c", WebUtility.UnescapeString("a%20b%26c"));
        }

        [Fact]
        public void UIUtilityRollsTextsAndSlidersAndScales()
        {
            Text text = new GameObject("Text").AddComponent<Text>();
            Slider slider = new GameObject("Slider").AddComponent<Slider>();
            Transform flash = new GameObject("Flash").transform;
            Transform pulse = new GameObject("Pulse", true).transform;
            UIUtility.TextRolling(text, 0f, 9.7f, 1f);
            UIUtility.SliderRolling(slider, 1f, 0.5f, 1f);
            UIUtility.ScaleFlash(flash, Vector3.one * 1.2f, 0.3f, 0.12f);
            UIUtility.WidgetScaleAnimate(pulse, 1.1f, 1f, 0f);
            Run("wait 0.3");
            // Mid roll after 0.3 s the text holds a whole number between its ends and the slider a
            // value between 1 and 0.5.
            Assert.InRange(int.Parse(text.text), 1, 8);
            Assert.InRange(slider.value, 0.51f, 0.99f);
            Assert.Equal(1.2f, flash.localScale.x, 2);
            Run("wait 0.72");
            // By 1.02 s the rolls are done: 9.7 is shown as 9, the slider rests at 0.5 and the
            // flash is back at 1.
            Assert.Equal("9", text.text);
            Assert.Equal(0.5f, slider.value, 3);
            Assert.Equal(1f, flash.localScale.x, 3);
            // The pulse reaches 1.1 by 1.02 s, is back at 1 by 2.02 s and between the two at 2.52
            // s.
            Assert.Equal(1.1f, pulse.localScale.x, 2);
            Run("wait 1");
            Assert.Equal(1f, pulse.localScale.x, 2);
            Run("wait 0.5");
            Assert.InRange(pulse.localScale.x, 1.01f, 1.09f);
        }
    }
}
