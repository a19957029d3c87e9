// Stand-in for the evaluation board's command server (a device), not the real board.
// This file is the reply table for "runapifunction <name>[,args]": which reply form the client
// code in DorreRex/src (Talise*.cs, FpgaTalise.cs, Ad9528.cs, AD9528Settings.cs, Mykonos*.cs,
// dbg.cs) parses for each function that reads values back.
//
// A function that is not listed (and has no handler in Api.cs) answers exactly "OK\n", which is
// what every setter in the client checks for (either "== OK\n" or "does not contain ERROR").
//
// Line format:  name | form | source | defaults
//   form     nK   K comma-separated decimal values (the count the caller indexes or checks)
//            n*   as many decimal values as were stored (variable-length readbacks)
//            hK   K comma-separated hex values without 0x (NumberStyles.HexNumber callers)
//            x8   one hex value printed with 8 digits (ReadDrp takes Substring(0, 8))
//            t    text; defaults is the text, {0} {1} ... are replaced by the call's arguments
//   source   where the values come from when the client has written them:
//            (empty)          nothing: always the defaults
//            setter[/k[/s[/m]]]  the last call of "setter" whose first k arguments equal this
//                             call's first k arguments (m: compare them as bit masks, so a
//                             Tx1Tx2 setter answers a Tx1 getter); values are its arguments from
//                             index s on (default k = 0, s = k)
//            rw/i/k/s         an init-style function whose argument i is rw: rw = 1 stores the
//                             call (reply OK), rw = 0 reads back the arguments after i + s of the
//                             last write whose k arguments after i match
//   defaults values used when nothing was written (padded with 0 up to K); "v*n" repeats v.
//   A line "name#key" overrides form and defaults when this call's key (the k arguments after
//   rw for rw sources, otherwise the first argument) equals key.
// Decimal values stored from setters are converted to hex for h forms; a stored value that is
// not a number (for example an enum name) is answered as 0.

namespace BoardStub
{
    static class ApiTable
    {
        public const string Text = @"
# ---- FPGA (FpgaTalise.cs) -------------------------------------------------------------------
setupJESD204bDeframer        | n14 | rw/1/0/0 | 2,1,4,32,1,4,1,0,1,0,0,0,228,3
setupJESD204bFramer          | n22 | rw/1/0/0 | 0,0,0,2,1,4,32,4,16,0,16,1,0,0,1,1,0,0,1,0,228,3
setupJESD204bSerializer      | n4  | rw/0/0/0 | 15,0,0,0
setupJESD204bDeserializer    | n1  | rw/0/0/0 | 0
setupJESD204Clocks           | n2  | rw/0/0/0 | 1,8
setupFpgaGtxQpll             | n3  | rw/0/0/0 | 1,1,40
setupFpgaMmcm                | n9  | rw/0/0/0 | 4,4,4,4,4,4,4,4,1
readFpgaVersion              | h1  |          | 190003
readSyncbStatus              | h1  |          | F
readPrbsErrorCount           | h4  |          | 0*4
readPrbsErrorCount_ind       | h1  |          | 0
readFpgaGpio                 | h1  | writeFpgaGpio | 0
ReadRefClockFrequency        | n1  |          | 245760000
FPGA_i2cRead                 | n1  | FPGA_i2cWrite/1/1 | 0
ReadDrp                      | x8  | WriteDrp/2/2 | 0

# ---- AD9528 clock chip (Ad9528.cs, AD9528Settings.cs) ------------------------------------------
ad9528_readPllStatus         | h1  |          | 7
ad9528_loadDeviceDataStructure | n115 | rw/0/0/0 | 0*115

# ---- Talise init structures (rw first: 1 = write, 0 = read) --------------------------------
talise_init_profiles         | n49 | rw/0/1/1 | 2,4,1,245760,200000000,100000,0*42,0
talise_init_profiles#0       | n53 |          | 1,1,2,2,1,1,245760,100000000,225000000,450000,113000,0*42
talise_init_profiles#2       | n103|          | 2,4,1,245760,200000000,225000,0*42,0*42,0,0*12
talise_init_rxsettings       | n2  | rw/0/0/0 | 3,0
talise_init_txsettings       | n6  | rw/0/0/0 | 0,3,10000,10000,0,0
talise_init_obssettings      | n3  | rw/0/0/0 | 3,0,1
talise_init_jesd204bdeframer | n18 | rw/0/0/1 | 0,0,0,4,32,1,1,3,228,0,0,0,16,1,0,0,0,0
TALISE_init_jesd204bframer   | n18 | rw/0/1/1 | 0,0,0,4,32,4,16,1,1,3,228,0,0,0,0,1,0,0
TALISE_init_sysrefConfiguration | n2 | rw/0/0/0 | 1,0
TALISE_init_spiSettings      | n5  | rw/0/0/0 | 1,0,1,1,16
TALISE_init_rfPllUseExternalLo | n1 | rw/0/0/0 | 0
TALISE_initRfPllEnablePhaseSync | n1 | rw/0/0/0 | 0
TALISE_init_clocks           | n4  | rw/0/0/0 | 245760,9830400,0,1
TALISE_init_jesd204SerDes    | n5  | rw/0/0/0 | 15,1,0,0,1
TALISE_initRxNcoShiftCfg     | n8  | rw/0/0/0 | 0*8

# ---- Talise device, ARM, calibrations --------------------------------------------------------
TALISE_getApiVersion         | n4  |          | 3,6,2,1
TALISE_getArmVersion         | n4  |          | 6,0,2,2
TALISE_getDeviceRev          | n1  |          | 192
TALISE_getProductId          | n1  |          | 0
TALISE_getMultiChipSyncStatus | n1 |          | 11
TALISE_enableMultichipSync   | h1  |          | B
TALISE_readArmCmdStatus      | h2  |          | 0,0
TALISE_readArmCmdStatByte    | h1  |          | 0
TALISE_waitArmCmdStatus      | n1  |          | 0
TALISE_waitInitCals          | n1  |          | 0
TALISE_checkInitCalComplete  | n2  |          | 0,0
TALISE_abortInitCals         | n1  | TALISE_runInitCals | 0
TALISE_getEnabledTrackingCals | n1 | TALISE_enableTrackingCals | 0
TALISE_getPendingTrackingCals | h1 |          | 0
TALISE_getAllTrackCalState   | n1  | TALISE_setAllTrackCalState/0/1 | 0
TALISE_getTxLolStatus        | n5  |          | 0,100,0,1,1
TALISE_getTxQecStatus        | n5  |          | 0,100,0,1,1
TALISE_getRxQecStatus        | n5  |          | 0,100,0,1,1
TALISE_getOrxQecStatus       | n5  |          | 0,100,0,1,1
TALISE_getRxHd2Status        | n5  |          | 0,100,0,1,1
TALISE_getRxHd2Config        | n1  | TALISE_setRxHd2Config | 0
TALISE_readEventStatus       | n1  |          | 1
TALISE_getDigDcOffsetMShift  | n1  | TALISE_setDigDcOffsetMShift/1/1 | 4
TALISE_getDigDcOffsetEn      | n1  | TALISE_setDigDcOffsetEn | 0
TALISE_getTrackingCalsBatchSize | n1 | TALISE_setTrackingCalsBatchSize | 0
TALISE_getTemperature        | n1  |          | 35
TALISE_readAuxAdc            | n3  |          | 2048,1,1
TALISE_getAuxAdcPinModeGpio  | n1  | TALISE_setAuxAdcPinModeGpio | 0
getTaliseErrorMessage        | t   |          | Talise stand-in message: source {0}, code {1}

# ---- Talise GPIO, interrupts, SPI2 -----------------------------------------------------------
TALISE_getGpioOe             | n1  | TALISE_setGpioOe | 0
TALISE_getGpioSourceCtrl     | n1  | TALISE_setGpioSourceCtrl | 0
TALISE_getGpioPinLevel       | n1  | TALISE_setGpioPinLevel | 0
TALISE_getGpioSetLevel       | n1  | TALISE_setGpioPinLevel | 0
TALISE_getGpioMonitorOut     | n2  | TALISE_setGpioMonitorOut | 0,0
TALISE_getGpio3v3Oe          | n1  | TALISE_setGpio3v3Oe | 0
TALISE_getGpio3v3SourceCtrl  | n1  | TALISE_setGpio3v3SourceCtrl | 0
TALISE_getGpio3v3PinLevel    | n1  | TALISE_setGpio3v3PinLevel | 0
TALISE_getGpio3v3SetLevel    | n1  | TALISE_setGpio3v3PinLevel | 0
TALISE_getGpIntMask          | n1  | TALISE_setGpIntMask | 0
TALISE_getGpIntStatus        | n1  |          | 0
TALISE_gpIntHandler          | n13 |          | 0*13
TALISE_getSpi2Enable         | n2  | TALISE_setSpi2Enable | 0,0
TALISE_getRadioCtlPinMode    | n2  | TALISE_setRadioCtlPinMode | 0,0
TALISE_getRxTxEnable         | n2  | TALISE_setRxTxEnable | 0,0

# ---- Talise JESD204 --------------------------------------------------------------------------
talise_readFramerStatus      | n1  |          | 61
talise_readDeframerStatus    | n1  |          | 134
TALISE_readDeframerPrbsCounters | h2 |        | 0,0
TALISE_getDfrmIlasMismatch   | h37 |          | 0*37
talise_getDfrmIrqMask        | n1  | talise_setDfrmIrqMask/1/1 | 0

# ---- Talise PLLs and LO ------------------------------------------------------------------------
TALISE_getPllsLockStatus     | n1  |          | 7
TALISE_getRfPllFrequency     | n1  | TALISE_setRfPllFrequency/1/1 | 2400000000
TALISE_getFhmRfPllFrequency  | n1  | TALISE_setFhmHop | 2400000000
TALISE_getRfPllLoopFilter    | n2  | TALISE_setRfPllLoopFilter | 50,6
TALISE_getPllLoopFilter      | n2  | TALISE_setPllLoopFilter/1/1 | 50,6
TALISE_getOrxLoSource        | n2  | TALISE_setOrxLoSource | 0,0
TALISE_getOrxLoCfg           | n2  | TALISE_setOrxLoCfg | 0,0
TALISE_getExtLoOutCfg        | n2  | TALISE_setExtLoOutCfg | 0,0
TALISE_getFhmConfig          | n3  | TALISE_setFhmConfig | 0,0,0
TALISE_getFhmMode            | n5  | TALISE_setFhmMode | 0*5
TALISE_getFhmStatus          | n13 |          | 0*13

# ---- Talise Rx / ORx / Tx gain and data ---------------------------------------------------------
talise_getRxGain             | n1  | talise_setRxManualGain/1/1/m | 255
TALISE_getObsRxGain          | n1  | talise_setObsRxManualGain/1/1/m | 255
TALISE_getGainRange          | n5  |          | 0,255,195,255,195
TALISE_getGainRange#1        | n4  |          | 255,195,255,195
TALISE_getRxDataFormat       | n15 | TALISE_setRxDataFormat | 0*15
TALISE_getSlicerPosition     | n2  |          | 0,0
TALISE_getRxGainCtrlPin      | n5  | TALISE_setRxGainCtrlPin/1/1 | 0*5
TALISE_getParallelRxAttnCtrlPins | n7 | TALISE_setParallelRxAttnCtrlPins/1/1 | 0*7
TALISE_getDualBandLnaControls | n2 |          | 0,0
TALISE_getRxDecPower         | n1  |          | 10000
TALISE_getTxAttenuation      | n1  | talise_setTxAttenuation/1/1/m | 10000
TALISE_getTxAttenCtrlPin     | n4  | TALISE_setTxAttenCtrlPin/1/1 | 0*4
TALISE_getPaProtectionCfg    | n7  | TALISE_setPaProtectionCfg | 0*7
TALISE_getTxSamplePower      | n1  |          | 0
TALISE_getPaProtectErrorFlags | n1 |          | 0
TALISE_getPhmFastOverRange   | n4  | TALISE_setPhmFastOverRange | 0*4

# ---- Mykonos init structures (rw first) -----------------------------------------------------------
mykonos_init_profiles        | n10 | rw/0/1/1 | 1,2,5,0,1,122880,100000000,100000,0,0
mykonos_init_profiles#0      | n10 |          | 0,1,2,1,1,122880,20000000,100000000,187500,50000
mykonos_init_gain            | n9  | rw/0/1/1 | 0,255,255,195,0,0,255,195,0
mykonos_init_gain#1          | n5  |          | 0,255,255,255,195
mykonos_init_gain#2          | n4  |          | 0,255,255,195
mykonos_init_rxsettings      | n4  | rw/0/0/0 | 3,0,2500000000,0
mykonos_init_txsettings      | n6  | rw/0/0/0 | 0,3,0,2500000000,10000,10000
mykonos_init_obssettings     | n5  | rw/0/0/0 | 1,0,2600000000,0,1
mykonos_init_jesd204bdeframer | n16 | rw/0/0/0 | 0*16
mykonos_init_jesd204bframer  | n19 | rw/0/0/0 | 0*19
mykonos_init_obsRxFramer     | n19 | rw/0/0/0 | 0*19
MYKONOS_init_armGpioStruct   | n16 | rw/0/0/0 | 0*16
MYKONOS_init_rxAgcStruct     | n14 | rw/0/0/0 | 0*14
MYKONOS_init_rxPeakAgcStruct | n20 | rw/0/0/0 | 0*20
MYKONOS_init_rxPwrAgcStruct  | n10 | rw/0/0/0 | 0*10
MYKONOS_init_obsRxAgcStruct  | n14 | rw/0/0/0 | 0*14
MYKONOS_init_obsRxPeakAgcStruct | n20 | rw/0/0/0 | 0*20
MYKONOS_init_obsRxPwrAgcStruct | n10 | rw/0/0/0 | 0*10
MYKONOS_init_auxDacStruct    | n31 | rw/0/0/0 | 0*31
MYKONOS_init_enableDpd       | n1  | rw/0/0/0 | 0
MYKONOS_init_dpdConfigStruct | n16 | rw/0/0/0 | 0*16
MYKONOS_init_clgcConfigStruct | n14 | rw/0/0/0 | 0*14
MYKONOS_init_vswrConfigStruct | n8 | rw/0/0/0 | 0*8
mykonos_init_firfilters      | n*  | rw/0/1/1 | 0,0

# ---- Mykonos device, ARM, calibrations ---------------------------------------------------------------
MYKONOS_getApiVersion        | n4  |          | 1,5,2,3566
MYKONOS_getArmVersion        | n4  |          | 5,2,0,2
MYKONOS_getDeviceRev         | n1  |          | 2
MYKONOS_getProductId         | n1  |          | 0
MYKONOS_readArmCmdStatus     | h2  |          | 0,0
MYKONOS_readArmCmdStatByte   | h1  |          | 0
MYKONOS_waitArmCmdStatus     | h1  |          | 0
MYKONOS_waitInitCals         | h2  |          | 0,0
MYKONOS_abortInitCals        | h1  |          | 0
MYKONOS_getInitCalStatus     | n5  |          | 0*5
MYKONOS_getRadioState        | h1  |          | 3
MYKONOS_enableMultichipSync  | h1  |          | B
MYKONOS_readEventStatus      | n1  |          | 1
MYKONOS_getEnabledTrackingCals | n1 | MYKONOS_enableTrackingCals | 0
MYKONOS_getPendingTrackingCals | n1 |         | 0
MYKONOS_getAllTrackCalState  | n1  | MYKONOS_setAllTrackCalState | 0
MYKONOS_getTrackingCalState  | n1  | MYKONOS_setTrackingCalState/1/1 | 0
MYKONOS_getTxLolStatus       | n5  |          | 0,100,0,1,1
MYKONOS_getTxQecStatus       | n5  |          | 0,100,0,1,1
MYKONOS_getRxQecStatus       | n5  |          | 0,100,0,1,1
MYKONOS_getOrxQecStatus      | n5  |          | 0,100,0,1,1
MYKONOS_getDpdStatus         | n7  |          | 0*7
MYKONOS_getClgcStatus        | n7  |          | 0*7
MYKONOS_getVswrStatus        | n12 |          | 0*12
MYKONOS_getDpdErrorCounters  | n17 |          | 0*17
MYKONOS_getPathDelay         | n4  | MYKONOS_setPathDelay | 0*4
MYKONOS_getDpdBypassConfig   | n3  | MYKONOS_setDpdBypassConfig | 0*3
MYKONOS_getDpdActuatorCheck  | n3  | MYKONOS_setDpdActuatorCheck | 0*3
MYKONOS_getClgcAttenTuningConfig | n6 | MYKONOS_setClgcAttenTuningConfig | 0*6
MYKONOS_getDacPower          | n1  |          | 0
MYKONOS_getPaProtectErrorFlagStatus | n1 |    | 0
MYKONOS_readFir              | n2  |          | 0,0
MYKONOS_readAuxAdc           | n1  |          | 2048
MYKONOS_readTempSensor       | n4  |          | 35,0,0,1
MYKONOS_getTempSensorConfig  | n4  | MYKONOS_setupTempSensor | 0*4
MYKONOS_readGpInterruptStatus | n1 |          | 0
getMykonosErrorMessage       | t   |          | Mykonos stand-in message: code {0}

# ---- Mykonos GPIO, pins, gain -----------------------------------------------------------------------
MYKONOS_getGpio3v3Oe         | h1  | MYKONOS_setGpio3v3Oe | 0
MYKONOS_getGpio3v3PinLevel   | h1  | MYKONOS_setGpio3v3PinLevel | 0
MYKONOS_getGpio3v3SetLevel   | h1  | MYKONOS_setGpio3v3PinLevel | 0
Mykonos_getGpio3v3SourceCtrl | h1  | MYKONOS_setGpio3v3SourceCtrl | 0
MYKONOS_getGpioOe            | h1  | MYKONOS_setGpioOe | 0
MYKONOS_getGpioPinLevel      | h1  | MYKONOS_setGpioPinLevel | 0
MYKONOS_getGpioSetLevel      | h1  | MYKONOS_setGpioPinLevel | 0
Mykonos_getGpioSourceCtrl    | h1  | MYKONOS_setGpioSourceCtrl | 0
MYKONOS_getGpioMonitorOut    | n2  | MYKONOS_setGpioMonitorOut | 0,0
MYKONOS_getGpioDrv           | n1  | MYKONOS_setGpioDrv | 0
MYKONOS_getGpioSlewRate      | n1  | MYKONOS_setGpioSlewRate/1/1 | 0
MYKONOS_getCmosDrv           | n1  | MYKONOS_setCmosDrv | 0
MYKONOS_getRx1GainCtrlPin    | n5  | MYKONOS_setRx1GainCtrlPin | 0*5
MYKONOS_getRx2GainCtrlPin    | n5  | MYKONOS_setRx2GainCtrlPin | 0*5
MYKONOS_getTx1AttenCtrlPin   | n5  | MYKONOS_setTx1AttenCtrlPin | 0*5
MYKONOS_getTx2AttenCtrlPin   | n5  | MYKONOS_setTx2AttenCtrlPin | 0*5
MYKONOS_getRxAgcEnSyncPin    | n2  | MYKONOS_setRxAgcEnSyncPin | 0,0
MYKONOS_getObsRxAgcEnSyncPin | n1  | MYKONOS_setObsRxAgcEnSyncPin | 0
Mykonos_getRxHybridGainChangePin | n2 | MYKONOS_setRxHybridGainChangePin | 0,0
Mykonos_getObsRxHybridGainChangePin | n1 | MYKONOS_setObsRxHybridGainChangePin | 0
MYKONOS_getRx1TempGainComp   | n1  | MYKONOS_setRx1TempGainComp | 0
MYKONOS_getRx2TempGainComp   | n1  | MYKONOS_setRx2TempGainComp | 0
MYKONOS_getObsRxTempGainComp | n1  | MYKONOS_setObsRxTempGainComp | 0
Mykonos_getRxEnFloatPntFrmt  | h3  | MYKONOS_setRxEnFloatPntFrmt | 0,0,0
Mykonos_getOrxEnFloatPntFrmt | h2  | MYKONOS_setOrxEnFloatPntFrmt | 0,0
Mykonos_getRxSlicerCtrl      | h4  | MYKONOS_setRxSlicerCtrl | 0*4
Mykonos_getObsRxSlicerCtrl   | h3  | MYKONOS_setObsRxSlicerCtrl | 0*3
MYKONOS_getRfDcOffsetCnt     | n1  | MYKONOS_setRfDcOffsetCnt/1/1 | 0
MYKONOS_getDigDcOffsetMShift | n1  | MYKONOS_setDigDcOffsetMShift/1/1 | 0
MYKONOS_getDigDcOffsetEn     | n1  | MYKONOS_setDigDcOffsetEn | 0
mykonos_getRx1Gain           | n1  | mykonos_setRx1ManualGain | 255
mykonos_getRx2Gain           | n1  | mykonos_setRx2ManualGain | 255
mykonos_getObsRxGain         | n1  | mykonos_setObsRxManualGain/0/1 | 255
mykonos_getRx1DecPower       | n1  |          | 10000
mykonos_getRx2DecPower       | n1  |          | 10000
mykonos_getObsRxDecPower     | n1  |          | 10000
MYKONOS_getTx1Attenuation    | n1  | mykonos_setTx1Attenuation | 10000
MYKONOS_getTx2Attenuation    | n1  | mykonos_setTx2Attenuation | 10000
mykonos_getTxFilterOverRangeStatus | n1 |     | 0
mykonos_getObsRxPathSource   | n1  | mykonos_setObsRxPathSource | 0
mykonos_getRfPllFrequency    | n1  | mykonos_setRfPllFrequency/1/1 | 2500000000
mykonos_getRfPllLoopFilter   | n2  | mykonos_setRfPllLoopFilter/1/1 | 50,6
mykonos_checkPllsLockStatus  | n1  |          | 15

# ---- Mykonos JESD204 (Mykonos.JesdInitAndPlls.cs, Mykonos.PrbsArmFiltersAndCals.cs, dbg.cs) ---
mykonos_readRxFramerStatus   | n1  |          | 62
mykonos_readORxFramerStatus  | n1  |          | 62
mykonos_readDeframerStatus   | n1  |          | 104
MYKONOS_getDeframerFifoDepth | n2  |          | 0,0
mykonos_jesd204bIlasCheck    | h1  |          | 0
mykonos_readDeframerPrbsCounters | h1 |       | 0
MYKONOS_deframerRd2Stat      | h1  |          | 0
Mykonos_jesdIndRdReg         | h1  | Mykonos_jesdIndWrReg/2/2 | 0
Mykonos_deframerGetEnLanes   | h1  |          | F
Mykonos_deframerGetErrLane   | h1  |          | 0
Mykonos_deframerRdErrCntr    | h3  |          | 0,0,0
MYKONOS_deframerGetSyncMask  | h1  | MYKONOS_deframerSetSyncMask | 0
MYKONOS_deframerGetIrq       | h1  |          | 0
MYKONOS_deframerGetErrThrs   | h1  | MYKONOS_deframerSetErrThrs | 0
MYKONOS_framerGetZeroData    | h1  | MYKONOS_framerSetZeroData/1/1 | 0
";
    }
}
