/*
 * These tests need no board. The first checks that every TDD preset table from DgvData forms a
 * consistent frame that TddFsmParams_us can turn into bytes. The second checks that DataObsResults
 * takes its observation channel, sample count and receive trigger from the shared Variables
 * singleton, which it writes first.
 */
using System.Data;
using DorreRex;
using Telritix.Generic;
using Telritix.Views;
using Xunit;

namespace Telritix.Tests
{
    public class ObsPartsTests
    {
        [Fact]
        public void EveryTddPresetIsAValidFrame()
        {
            // The loop below walks every preset, including this trailing custom entry.
            Assert.Equal("custom", DgvData.TDD_PresetProfiles[DgvData.TDD_PresetProfiles.Length - 1]);
            for (int p = 0; p < DgvData.TDD_PresetProfiles.Length; p++)
            {
                DataTable t = DgvData.getPresetTbl(p);
                // Each table has one row per dgvRows value up to LoopCount, so the row indexing
                // below stays in range.
                Assert.Equal((int)DgvData.dgvRows.LoopCount + 1, t.Rows.Count);
                Assert.Equal(DgvData.TDD_LoopTimes[0], t.Rows[(int)DgvData.dgvRows.LoopCount][1]);
                int frame = (int)t.Rows[(int)DgvData.dgvRows.Frame][1];
                int last = 0;
                // Tx, Rx and ORx windows (rows 3-16) lie inside the frame, start before stop.
                for (int r = (int)DgvData.dgvRows.Tx1; r <= (int)DgvData.dgvRows.Orx2Second; r++)
                {
                    // Rows whose start cell does not hold a boxed int are skipped, so only
                    // filled-in windows are checked.
                    if (t.Rows[r][1] is int on)
                    {
                        int off = (int)t.Rows[r][2];
                        Assert.True(on <= off && off < frame, DgvData.TDD_PresetProfiles[p] + " row " + r);
                        // By the end of the loop, last is the latest stop time of any window, and
                        // it becomes the Tx1 off pointer.
                        last = System.Math.Max(last, off);
                    }
                }

                TddFsmParams_us fsm = new TddFsmParams_us { FrameCount_us = frame, EnableSecondRegion = 1 };
                fsm.FirstTx1Timing.OffPtr_us = last;
                fsm.ExtTrig.OffPtr_us = (int)t.Rows[(int)DgvData.dgvRows.ExtTrigger][2];
                // Only checks that the conversion at this clock yields some bytes, not what they
                // are.
                Assert.NotEmpty(fsm.ToBytes(30720000));
            }
        }

        [Fact]
        public void ObsSettingsFollowTheConfiguredChannelAndRate()
        {
            Variables.Instance.Obsch = 2;
            Variables.Instance.ObsSamplingRate = 491.52;
            DataObsResults grid = new DataObsResults { NumSmpls_value = 5 };
            grid.UpdateCtrl();
            Assert.Equal("2", grid.ObsChnl_value);
            // The expected count is 491.52 × 5000 = 2,457,600, so a NumSmpls_value of 5 is scaled
            // by a thousand against the rate.
            Assert.Equal(2457600, grid.sampCount);
            grid.obsTrigger = "TDD_SM_PULSE";
            Assert.Equal(FpgaTalise.RxTrigger.TddStateMachinePulse, grid.ReceiveTriggerType());
        }
    }
}
