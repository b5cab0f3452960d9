/*
 * Each test drives game types directly in this process. Helpers put components on new GameObjects,
 * EngineLoop advances simulated time, and the shared globals a test changes (Time.timeScale, the
 * GlobalVars volumes) are reset in finally blocks. The Engine collection makes xUnit run these
 * tests one at a time, which matters because that state is shared. The last test writes every
 * network format with Mirror's NetworkWriter, reads it back and writes it again, so any mismatch
 * between a reader and its writer shows as a byte difference.
 */
using System.Collections.Generic;
using System.Linq;
using Mirror;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the jobs rest on, run in this process on the engine stand-in: the chain ring, colour
    /// hex, shuffling, the timer, sound settings, and the network message formats.
    /// </summary>
    [Collection("Engine")]
    public class RulesTests
    {
        /// <summary>
        /// Offsets count steps around the ring. Left of the first item is the last, four steps from
        /// b come back to b, and five steps equal one, reaching c.
        /// </summary>
        [Fact]
        public void RingNeighboursWrapAroundBothEnds()
        {
            Ring<string> ring = new Ring<string>(new[] { "a", "b", "c", "d" });
            Assert.Equal("d", ring.GetLeft("a", 1));
            Assert.Equal("a", ring.GetRight("d", 1));
            Assert.Equal("b", ring.GetLeft("b", 4));
            Assert.Equal("c", ring.GetRight("b", 5));
            // Replace gives x the place of c. After d is removed the ring is a, b, x, so the right
            // of x wraps to a.
            ring.Replace("c", "x");
            ring.Remove("d");
            Assert.Equal("a", ring.GetRight("x", 1));
        }

        [Fact]
        public void HexIsTheExactInverseOfFromHex()
        {
            // This covers every draw colour plus one arbitrary colour. The integer check at the
            // end shows ToHex returns the exact value, not just a colour that compares equal.
            foreach (Color c in GlobalVars.DrawColorDict.Values.Append(ColorExt.FromHex(0x12AB7F)))
            {
                Assert.Equal(c, ColorExt.FromHex(c.ToHex()));
            }
            Assert.Equal(0x12AB7F, ColorExt.FromHex(0x12AB7F).ToHex());
        }

        [Fact]
        public void ShuffleKeepsEveryPlayerInPlace()
        {
            // Shuffle must work in place: the same list object comes back, sorted it holds 0 to
            // 15, and its order has changed. With 16 items the identity order has a chance of 1 in
            // 16!, so the last check fails only by extreme chance.
            List<int> players = Enumerable.Range(0, 16).ToList();
            List<int> same = players;
            players.Shuffle();
            Assert.Same(same, players);
            Assert.Equal(Enumerable.Range(0, 16), players.OrderBy(x => x));
            Assert.NotEqual(Enumerable.Range(0, 16), players);
        }

        /// <summary>
        /// Every timer in these tests passes through Start.Fill.Component before it is used.
        /// </summary>
        static Timer NewTimer()
        {
            Timer timer = new GameObject("Timer").AddComponent<Timer>();
            Start.Fill.Component(timer);
            return timer;
        }

        /// <summary>
        /// Passed counts whole seconds: after 1.5 s of a 2-second timer it is 1 and the action has
        /// not run. Two more seconds reach 3.5 s, so the action runs once and the timer
        /// deactivates. The second part starts a 3-second timer with 2 already passed, removes its
        /// action and runs past the end, and the count stays 1.
        /// </summary>
        [Fact]
        public void TimerRunsItsActionOnceAndNotAfterRemoveAction()
        {
            Timer timer = NewTimer();
            int ended = 0;
            timer.Activate(2, () => ended++);
            EngineLoop.Run(1.5f);
            Assert.Equal(0, ended);
            Assert.Equal(1, timer.Passed);
            EngineLoop.Run(2f);
            Assert.Equal(1, ended);
            Assert.False(timer.Active);

            timer.Activate(3, () => ended++, passed: 2);
            timer.RemoveAction();
            EngineLoop.Run(2f);
            Assert.Equal(1, ended);
        }

        /// <summary>
        /// With timeScale at 0 only the realtime timer advances, so ended is 1, not 10 or 11. The
        /// finally block resets timeScale even when an assert fails.
        /// </summary>
        [Fact]
        public void RealtimeTimerRunsWhileThePauseStopsTheOther()
        {
            Timer scaled = NewTimer(), real = NewTimer();
            int ended = 0;
            scaled.Activate(1, () => ended += 10);
            real.Activate(1, () => ended++, realtime: true);
            Time.timeScale = 0;
            try
            {
                EngineLoop.Run(2f);
            }
            finally
            {
                Time.timeScale = 1;
            }
            Assert.Equal(1, ended);
        }

        /// <summary>
        /// Builds a playing source of the given type with a base volume and loop flag.
        /// </summary>
        static DGAudioSource Source(AudioType type, float volume, bool loop)
        {
            DGAudioSource source = new GameObject("Audio").AddComponent<DGAudioSource>();
            source.AudioSourceType = type;
            source.CreateAudioSource();
            source.WrappedAudioSource.volume = volume;
            source.WrappedAudioSource.loop = loop;
            source.WrappedAudioSource.Play();
            return source;
        }

        /// <summary>
        /// Settings multiply each source's base volume: sound is 0.8 × 0.5 = 0.4, and music is back
        /// to 0.5 × 1 = 0.5 even after being at 0. Music at 0 pauses instead of stopping, so
        /// raising the volume resumes it. The quiet source was stopped, so it stays stopped through
        /// Unpause.
        /// </summary>
        [Fact]
        public void SoundSettingsScaleEachSourceAndMuteStopsOrPauses()
        {
            DGAudioSource sound = Source(AudioType.Sound, 0.8f, false), music = Source(AudioType.BGM, 0.5f, true), quiet = Source(AudioType.BGM, 1f, true);
            quiet.WrappedAudioSource.Stop();
            EngineLoop.RunFrame(0.02f);
            try
            {
                GlobalVars.SoundVolume = 0.5f;
                GlobalVars.MusicVolume = 0f;
                DGAudioSource.SettingsChanged();
                Assert.Equal(0.4f, sound.WrappedAudioSource.volume, 3);
                Assert.True(sound.isPlaying);
                Assert.True(music.WrappedAudioSource.isPaused);

                GlobalVars.MusicVolume = 1f;
                DGAudioSource.SettingsChanged();
                Assert.True(music.isPlaying);
                Assert.Equal(0.5f, music.WrappedAudioSource.volume, 3);

                DGAudioSource.PauseAllBGM();
                Assert.False(music.isPlaying);
                DGAudioSource.UnpauseAllBGM();
                Assert.True(music.isPlaying);
                Assert.False(quiet.isPlaying);
                Assert.True(sound.isPlaying);
            }
            finally
            {
                GlobalVars.SoundVolume = GlobalVars.MusicVolume = 1f;
            }
        }

        /// <summary>
        /// Each value is written in a fixed order, read back in that order and written again. Equal
        /// bytes prove each reader consumes exactly what its writer produced, because one misread
        /// field would shift all that follow. The part holds two lines, which covers arrays nested
        /// in array elements.
        /// </summary>
        [Fact]
        public void EveryMessageFormatRoundTripsByteForByte()
        {
            DrawModule.LineInformation line = new DrawModule.LineInformation
            {
                Points = new[] { new Vector2(1.5f, -2f), new Vector2(3f, 4.25f) },
                Brush = GlobalVars.DrawBrush.Thin, Tone = (GlobalVars.ColorTone)2, Color = GlobalVars.DrawColor.Orange, RGBColor = 0x10FF20
            };
            GameWord.GameChainPart part = new GameWord.GameChainPart
            {
                DrawType = GlobalVars.PlayerType.Avatar7, DrawColor = GlobalVars.PlayerColor.Red, DrawNick = "Bob", DrawID = 76561198000000002,
                GuessType = GlobalVars.PlayerType.Avatar2, GuessColor = GlobalVars.PlayerColor.Navy, GuessNick = "Carol", NoGuessSubmitted = true,
                Drawing = new[] { line, line }, Word = "Zebra"
            };
            NetworkWriter writer = new NetworkWriter();
            writer.WritePlayerColor(GlobalVars.PlayerColor.Gold);
            writer.WriteDrawColor(GlobalVars.DrawColor.Purple);
            writer.WriteLanguage(Localisation.Language.TChinese);
            writer.WritePlayerType(GlobalVars.PlayerType.Avatar16);
            writer.WriteColorTone((GlobalVars.ColorTone)1);
            writer.WriteStrokeMode(BrushOptions.SpecialMode.Invisible);
            writer.WriteColorMode(BrushOptions.GameColorMode.RGB);
            writer.WriteBrushMode(GlobalVars.DrawBrush.Thick);
            writer.WriteTimeMode(BrushOptions.TimeMode.Slow);
            writer.WriteArray(new[] { line });
            writer.WriteArray(new[] { part });
            writer.WriteArray(new[] { new EndingScreen.EndingPlayerInfo { Type = GlobalVars.PlayerType.Avatar3, Color = GlobalVars.PlayerColor.Cyan, Nick = "Dave", Trophies = 300 } });
            writer.WriteBrushOptions(new BrushOptionStruct { ColorMode = BrushOptions.GameColorMode.Tone, StrokeMode = BrushOptions.SpecialMode.Normal, MultipleBrushes = true, Time = BrushOptions.TimeMode.Fast });
            byte[] bytes = writer.ToArray();

            NetworkReader reader = new NetworkReader(bytes);
            NetworkWriter again = new NetworkWriter();
            // The first value is checked directly and rewritten from the constant; every other
            // value is rewritten from what was read.
            Assert.Equal(GlobalVars.PlayerColor.Gold, reader.ReadPlayerColor());
            again.WritePlayerColor(GlobalVars.PlayerColor.Gold);
            again.WriteDrawColor(reader.ReadDrawColor());
            again.WriteLanguage(reader.ReadLanguage());
            again.WritePlayerType(reader.ReadPlayerType());
            again.WriteColorTone(reader.ReadColorTone());
            again.WriteStrokeMode(reader.ReadStrokeMode());
            again.WriteColorMode(reader.ReadColorMode());
            again.WriteBrushMode(reader.ReadBrushMode());
            again.WriteTimeMode(reader.ReadTimeMode());
            DrawModule.LineInformation[] lines = reader.ReadArray<DrawModule.LineInformation>();
            GameWord.GameChainPart[] parts = reader.ReadArray<GameWord.GameChainPart>();
            EndingScreen.EndingPlayerInfo[] ending = reader.ReadArray<EndingScreen.EndingPlayerInfo>();
            BrushOptionStruct options = reader.ReadBrushOptions();
            again.WriteArray(lines);
            again.WriteArray(parts);
            again.WriteArray(ending);
            again.WriteBrushOptions(options);

            Assert.Equal(bytes, again.ToArray());
            Assert.Equal("Zebra", parts[0].Word);
            Assert.Equal(line.Points, parts[0].Drawing[1].Points);
            Assert.Equal(300, ending[0].Trophies);
            Assert.Equal(BrushOptions.TimeMode.Fast, options.Time);
        }
    }
}
