/*
 * Main COM interface, declared dual so that scripting clients can call it late-bound through
 * IDispatch as well as through the vtable. It holds the switchable settings, the GEQ level array,
 * the device-mode lookup and a capability query. Late-bound callers resolve members by name, so
 * renaming any member breaks them even when the vtable stays the same.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviVia
{
    [ComVisible(true)]
    [Guid("07A0A475-115A-46F7-A018-C7FFBBC87E7F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IGalviViaManager
    {
        bool Initialize(string userName);

        bool FentetiaEnable { set; get; }
        Int32 ActiveProfile { set; get; }
        Int32 SurroundVirtualizerEnable { set; get; }
        Int32 DialogEnhancerEnable { set; get; }
        Int32 VolumeLevelerEnable { set; get; }
        Int32 BassEnhancerEnable { set; get; }
        Int32[] GEQLevels { set; get; }
        void ResetGEQ();

        string DAPVersion { get;}
        int DeviceMode { get; }
        /// <summary>
        /// GetDeviceModeName and GetDeviceModeIcon take an Int32 index alongside this count, so a
        /// caller can list the modes by looping over it.
        /// </summary>
        int DeviceModeCount { get; }
        string GetDeviceModeName(Int32 index);
        string GetDeviceModeIcon(Int32 index);
        string OperatorInfo { get; }

        /// <summary>
        /// Reports thirteen capability flags as Int16 out values in one call, and adding or
        /// reordering parameters changes the signature that every existing caller was built
        /// against.
        /// </summary>
        void GetSystemCapabilities(out Int16 MediaIntelligenceEnabled, 
                                out Int16 VolumeLevelerEnabled, 
                                out Int16 DialogEnchancerEnabled,
                                out Int16 VirtualBassEnabled, 
                                out Int16 BassEnchancerEnabled, 
                                out Int16 SpeakerVirtualizerEnabled,
                                out Int16 HeadphoneVirtualizerEnabled, 
                                out Int16 GEQEnabled, 
                                out Int16 IEQEnabled, 
                                out Int16 AudioOptimizerEnabled, 
                                out Int16 AudioRegulatorEnabled,
                                out Int16 SurroundDecoderEnabled,
                                out Int16 VolumeMaximizerEnabled);
    } 
}
