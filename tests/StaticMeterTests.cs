/*
 * Drives the static meters synchronously through their Do* calls against a StubMeter on a loopback
 * port. CreateMeter gives each meter LAN settings, ten main, sub and external channels and a
 * switch. The tests cover connecting and reading the ROM version, writing settings and reading
 * back the channel area, parsing a measurement, refusing a meter of the wrong model, and rejecting
 * settings while no channel is in use.
 */
using System;
using Xunit;
using ZalviVo;
using ZalviVo.StaticMeter;

namespace IxlaZo.Tests
{
    public class StaticMeterTests
    {
        /// <summary>
        /// Works for any MeterStaticBase that has a parameterless constructor; the returned meter
        /// has no channels in use until AddUse is called.
        /// </summary>
        private static T CreateMeter<T>(int port) where T : MeterStaticBase, new()
        {
            var meter = new T();
            meter.IFType = InterfaceType.LAN;
            meter.IFParam.LanHost = "127.0.0.1";
            meter.IFParam.LanPort = port;
            meter.MainChs = new ListEx<ChMain>(10);
            meter.SubChs = new ListEx<ChSub>(10);
            meter.ExtChs = new ListEx<ChStatic>(10);
            // Channel numbers equal list positions, so channel i in every list sits at index i.
            for (int i = 0; i < 10; i++) { meter.MainChs[i].Ch = meter.SubChs[i].Ch = meter.ExtChs[i].Ch = i; }
            meter.Switch = new MeterSwitch();
            return meter;
        }

        [Fact]
        public void Tds530ConnectsWritesSettingsAndMeasuresTheValuesFile()
        {
            using (var stub = new StubMeter("TDS-530", "CH 1 123.5\nCH 2 -0.25\nCS 2 21.5\n"))
            {
                var meter = CreateMeter<MeterTds530>(stub.Port);
                // Main channels 1, 2 and 3 and sub channel 2 are put in use, with no external
                // channels.
                meter.AddUse(new[] { 1, 2, 3 }, new[] { 2 }, new int[0]);
                meter.MainChs[1].SensorTypeS = StaticSensor.G1W4R120;
                meter.MainChs[1].BoxType = SwitchBox.ASW_SSW;
                meter.MainChs[2].MajorType = MajorMode.Major;
                meter.DoConnect();
                Assert.Equal(new Version(1, 0, 1), meter.RomVersion);
                meter.DoWriteSetting();
                Assert.Equal(new[] { 1, 3 }, meter.NowChArea);

                meter.DoMeasure(out string response);
                var value = new MeasureValue(10, 10, 10);
                // The response is parsed into arrays of ten: "CH 1" fills MainChArray[1] and "CS
                // 2" fills SubChArray[2]. Channel 3 is in use but missing from the values, so it
                // reads as over-range, while channel 4 was never put in use.
                meter.MeasureStringToValue(value, in response);
                Assert.Equal(123.5, value.MainChArray[1]);
                Assert.Equal(-0.25, value.MainChArray[2]);
                Assert.Equal(21.5, value.SubChArray[2]);
                Assert.False(Function.IsValid(value.MainChArray[3]));   // not in the file: over-range
                Assert.False(Function.IsValid(value.MainChArray[4]));   // not measured
                meter.DoClose();
            }
        }

        [Fact]
        public void Tds540RefusesAMeterThatIsATds530()
        {
            using (var stub = new StubMeter("TDS-530", ""))
            {
                var meter = CreateMeter<MeterTds540>(stub.Port);
                // The stub reports TDS-530 to a TDS-540 meter, so DoConnect throws an Exception
                // whose message names TDS-540 and leaves the interface disabled.
                Exception ex = Assert.Throws<Exception>(() => meter.DoConnect());
                Assert.Contains("TDS-540", ex.Message);
                Assert.False(meter.IsEnableInterface);
            }
        }

        [Fact]
        public void SettingsWithNoChannelInUseAreAnErrorUntilChannelsAreUsed()
        {
            using (var stub = new StubMeter("TDS-530", ""))
            {
                var meter = CreateMeter<MeterTds530>(stub.Port);
                meter.DoConnect();
                // DoWriteSetting throws while no channel is in use. After main channels 2 and 4
                // are added it succeeds, and NowChArea reads back as those two channels.
                Assert.Throws<Exception>(() => meter.DoWriteSetting());
                meter.AddUse(new[] { 2, 4 }, new int[0], new int[0]);
                meter.DoWriteSetting();
                Assert.Equal(new[] { 2, 4 }, meter.NowChArea);
                meter.DoClose();
            }
        }
    }
}
