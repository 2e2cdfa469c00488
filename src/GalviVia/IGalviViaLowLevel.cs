/*
 * Exposes a flat set of integer tuning properties and array setters and getters through a
 * vtable-only COM interface. Clients bind by slot position, so adding, removing or reordering
 * members here shifts every later slot and breaks callers that are already built against it. All
 * band data crosses the boundary as arrays, which COM interop marshals as SAFEARRAYs by default.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviVia
{
     [ComVisible(true)]
     [Guid("E486A7EF-7289-4779-9CAE-91097FF6D676")]
     [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
     public interface IGalviViaLowLevel
     {
        /// <summary>
        /// The enable-style members are int rather than bool, so any int value reaches the
        /// implementation; the interface does not limit them to 0 and 1.
        /// </summary>
        int CalibrationBoost { set; get; }
        int VolmaxBoost { set; get; }
        int VolumeModelerCalibration { set; get; }
        int VolumeLevelerOutTarget { set; get; }
        int VolumeLevelerInTarget { set; get; }
        int VolumeModelerEnable { set; get; }
        int IeqEnable { set; get; }
        int VolumeLevelerEnableLowLevel { set; get; }
        int VolumeLevelerAmount { set; get; }
        int IeqAmount { set; get; }
        int BassEnhancerEnableLowLevel { set; get; }
        int BassEnhancerBoost { set; get; }
        /// <summary>
        /// Frequency and angle members use UInt32, unlike the signed int of the others, so a caller
        /// cannot pass a negative value.
        /// </summary>
        UInt32 BassEnhancerCutoffFrequency { set; get; }
        int BassEnhancerWidth { set; get; }
        int AudioOptimizerEnable { set; get; }
        int GraphicEqualizerEnable { set; get; }
        int RegulatorEnable { set; get; }
        int RegulatorSpeakerDistortionEnable { set; get; }
        int RegulatorRelaxationAmount { set; get; }
        int RegulatorTimbrePreservation { set; get; }
        int RegulatorOverdrive { set; get; }
        int VirtualizerEnable { set; get; }
        int VirtualizerHeadphoneReverbGain { set; get; }
        UInt32 VirtualizerSpeakerAngle { set; get; }
        UInt32 VirtualizerSpeakerStartFreq { set; get; }
        int Mi2ieqSteeringEnable { set; get; }
        int Mi2dvLevelerSteeringEnable { set; get; }
        int Mi2dialogEnhancerSteeringEnable { set; get; }
        int Mi2surroundCompressorSteeringEnable { set; get; }
        int SurroundDecoderEnable { set; get; }
        int SurroundBoost { set; get; }
        int DeDucking { set; get; }
        int DeAmount { set; get; }
        int DeEnable { set; get; }


        /// <summary>
        /// Band data travels as two separate arrays, and nothing in the signature ties their
        /// lengths together.
        /// </summary>
        void SetIeqBands(UInt32[] centers, Int32[] targets);
        void GetIeqBands(out UInt32[] centers, out Int32[] targets);
        void SetGraphicEqualizerBands(UInt32[] centers, Int32[] Gains);
        void GetGraphicEqualizerBands(out UInt32[] centers, out Int32[] Gains);
        /// <summary>
        /// One frequency array is shared by eight gain arrays, gains0 to gains7, and the getter
        /// returns the same nine array types in the same order, so the outputs of Get fit Set
        /// directly.
        /// </summary>
        void SetAudioOptimizerBands(UInt32[] freq, Int32[] gains0, Int32[] gains1, Int32[] gains2,
                                                            Int32[] gains3, Int32[] gains4, Int32[] gains5,
                                                            Int32[] gains6, Int32[] gains7);
        void GetAudioOptimizerBands(out UInt32[] freq, out Int32[] gains0, out Int32[] gains1, out Int32[] gains2,
                                                            out Int32[] gains3, out Int32[] gains4, out Int32[] gains5,
                                                            out Int32[] gains6, out Int32[] gains7);
        /// <summary>
        /// The setter and getter use the same four arrays in the same order, the same shape as the
        /// other band pairs.
        /// </summary>
        void SetRegulatorTuning(UInt32[] bandCenters, Int32[] lowThresholds, Int32[] highThresholds, Int32[] isolatedBands);
        void GetRegulatorTuning(out UInt32[] bandCenters, out Int32[] lowThresholds, out Int32[] highThresholds, out Int32[] isolatedBands);
        
     };
}
