using System;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.Serialization;
using com.telritix.ToneGenerator;
using GenTones;
using LoadTone;
using Telritix.Com.Enums;
using Telritix.Com.LoadSignal;
using Xunit;

namespace Tests
{
    public class LoadToneTests
    {
        /// <summary>
        /// Answers every save request with the preset path and exposes the file format to use.
        /// </summary>
        class SaveTo : IDialogService // the save dialog's answer
        {
            public string Path;
            public TRxEnums.FileOptionEnum TxFileSaveOption { get; set; }
            public string GetSaveFileDialog(string title, string filter) { return Path; }
        }

        // The constructor takes WPF StackPanels (unused), which Mono cannot load; state it sets is set here.
        static ToneGeneratorVM Vm(int numTx)
        {
            // Creates the object without running any constructor, so every member the tests rely
            // on is set here by hand.
            var vm = (ToneGeneratorVM)FormatterServices.GetUninitializedObject(typeof(ToneGeneratorVM));
            vm.GenTones = Enumerable.Range(0, 4).Select(i => new GenTonesVM()).ToArray();
            vm.LoadTones = Enumerable.Range(0, 4).Select(i => new LoadTonesVM()).ToArray();
            vm.NumTransmitters = numTx; vm.TxIqRate = 491.52;
            ToneGeneratorVM.CloseAction = () => { };
            return vm;
        }

        static double Level(short[] i, short[] q, int bin) { return Bin(i, q, bin).Magnitude; }

        /// <summary>
        /// Divides by N, so a tone of peak A that lies exactly on the bin gives magnitude A, and a
        /// tone on any other whole bin gives zero.
        /// </summary>
        static Complex Bin(short[] i, short[] q, int bin) // DFT of I + jQ at bin / N
        {
            Complex sum = 0;
            for (int n = 0; n < i.Length; n++)
                sum += new Complex(i[n], q[n]) * Complex.FromPolarCoordinates(1, -2 * Math.PI * bin * (long)n / i.Length);
            return sum / i.Length;
        }

        static string Generate(TRxEnums.FileOptionEnum option)
        {
            var vm = Vm(2);
            // No extension here: the tests expect Tx1 in path + ".txt" and no file at path +
            // "_tx2.txt".
            var path = Path.Combine(Path.GetTempPath(), "tone" + Guid.NewGuid().ToString("N"));
            vm.SaveDialog = new SaveTo { Path = path, TxFileSaveOption = option };
            var g = vm.GenTones;
            // Only Tx1 is marked for saving, but Tx2 is still generated, as
            // GeneratedTonesSitAtTheirBins measures.
            g[0].NumTones = 1; g[0].Freq1 = 10; g[0].Amp1 = -6; g[0].SaveTone = true;
            g[1].NumTones = 2; g[1].Freq1 = 20; g[1].Amp1 = -10; g[1].Freq2 = -30; g[1].Amp2 = -20;
            vm.GenTonesSaveClicked();
            return path;
        }

        [Fact]
        public void GeneratedTonesSitAtTheirBins()
        {
            // Only the samples left in IQPoint are needed here, not the file.
            File.Delete(Generate(TRxEnums.FileOptionEnum.AddHeader) + ".txt");
            var iq = ToneGeneratorVM.IQPoint;
            Assert.Equal(49152, iq[1].IArray.Length); // 491.52 MHz x 100
            double full = 32764; // 16-bit interface, 14-bit DAC
            // 10 MHz = 1000 cycles a frame; -30 MHz wraps to bin 49152 - 3000
            Assert.InRange(Level(iq[0].IArray, iq[0].QArray, 1000) / full, 0.495, 0.507);
            // -10 dB is 0.316 of full scale, and 20 MHz is bin 2000.
            Assert.InRange(Level(iq[1].IArray, iq[1].QArray, 2000) / full, 0.313, 0.319);
            // -20 dB is 0.1 of full scale, at the wrapped bin 46152.
            Assert.InRange(Level(iq[1].IArray, iq[1].QArray, 46152) / full, 0.098, 0.102);
            // Tx2 must hold none of Tx1's 10 MHz tone: under 5 codes.
            Assert.True(Level(iq[1].IArray, iq[1].QArray, 1000) < 5);

            // two full-scale tones on one bin sum past the 16-bit range: clipped, not wrapped
            var vm = Vm(1);
            var g = vm.GenTones[0];
            g.NumTones = 1; g.Freq1 = 10; g.Amp1 = 0;
            vm.GenTonesSaveClicked();
            // Cloned so the next generate cannot change the copy.
            short[] one = (short[])ToneGeneratorVM.IQPoint[0].IArray.Clone();
            g.NumTones = 2; g.Freq2 = 10; g.Amp2 = 0;
            vm.GenTonesSaveClicked();
            // Adding the same tone twice doubles each sample, and doubled values beyond 32764 or
            // below -32768 must sit at those limits; for example, 20000 must become 32764 rather
            // than wrap to a negative value.
            Assert.Equal(one.Select(v => (short)Math.Max(Math.Min(2 * v, 32764), -32768)), ToneGeneratorVM.IQPoint[0].IArray);
        }

        [Fact]
        public void PhaseTurnsTheTone()
        {
            var vm = Vm(1);
            var g = vm.GenTones[0];
            g.NumTones = 1; g.Freq1 = 10; g.Amp1 = -6;
            vm.GenTonesSaveClicked();
            var at0 = ToneGeneratorVM.IQPoint[0];
            g.Phase1 = 45;
            vm.GenTonesSaveClicked();
            var at45 = ToneGeneratorVM.IQPoint[0];
            // Dividing the two bins cancels the magnitude and leaves the phase difference, which
            // must be 45 degrees within 0.1.
            var turn = Bin(at45.IArray, at45.QArray, 1000) / Bin(at0.IArray, at0.QArray, 1000);
            Assert.InRange(turn.Phase * 180 / Math.PI, 44.9, 45.1);
        }

        [Theory]
        [InlineData(TRxEnums.FileOptionEnum.AddHeader, "InputZoom\tTRUE", " , ")]
        [InlineData(TRxEnums.FileOptionEnum.NoHeader_TabDelimited, null, "\t")]
        [InlineData(TRxEnums.FileOptionEnum.NoHeader_CommaDelimited, null, " , ")]
        public void SavesAndLoadsBackScaled(TRxEnums.FileOptionEnum option, string header, string delimiter)
        {
            var path = Generate(option);
            var lines = File.ReadAllLines(path + ".txt");
            Assert.False(File.Exists(path + "_tx2.txt")); // Tx2's SaveTone is off
            // With a header the first line is the header's own line; without one it is the first
            // sample, written with the chosen delimiter.
            Assert.Equal(header ?? "0" + delimiter + "-16420", lines[0]);
            // One line per sample, plus 13 lines for the header.
            Assert.Equal(49152 + (header == null ? 0 : 13), lines.Length);
            var saved = ToneGeneratorVM.IQPoint[0].IArray;

            var vm = Vm(1);
            vm.LoadTones[0].FileName = path + ".txt";
            // Reads the file back into IQPoint.
            vm.LoadTonesOkCommand.Execute(null);
            Assert.Equal(saved, ToneGeneratorVM.IQPoint[0].IArray); // unscaled: as saved
            vm.LoadTones[0].ScaleTone = true; vm.LoadTones[0].ScaleValue = -12;
            vm.LoadTonesOkCommand.Execute(null);
            // peak to -12 dBFS: floor(32767 * 10^(-12/20) / 4) * 4
            Assert.Equal(8228, ToneGeneratorVM.IQPoint[0].QArray.Max(v => Math.Abs(v)));
            // Setting the peak to +6 dBFS asks for more than full scale.
            vm.LoadTones[0].ScaleValue = 6;
            vm.LoadTonesOkCommand.Execute(null);
            Assert.Equal(32764, ToneGeneratorVM.IQPoint[0].IArray[Array.IndexOf(saved, saved.Max())]);   // +6 dB clips the peak, not wraps it
            File.Delete(path + ".txt");
        }

        [Fact]
        public void RefusesAFileWithoutIQData()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, "InputCenter\tabc\n");
            // A header-style line with a non-numeric value and no sample lines.
            var load = new LoadSignal { FileName = path, InterfaceRes = TRxEnums.TransmissionResolutionEnum.SIXTEEN_BIT,
                DacRes = TRxEnums.DacResolutionEnum.FOURTEEN_BIT };
            // OpenFile must throw a plain Exception with exactly this message.
            Assert.Equal("File does not contain valid IQ Data", Assert.Throws<Exception>(() => load.OpenFile()).Message);
            File.Delete(path);
        }
    }
}
