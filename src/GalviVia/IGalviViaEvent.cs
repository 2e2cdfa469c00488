/*
 * Callback interface that a client implements and hands to IGalviViaAdvanced.RegisterCallback,
 * with one method for each reported change to a setting, the GEQ levels, the endpoints or the
 * device mode.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviVia
{
    [ComVisible(true)]
    [Guid("A2408C8E-3EF2-4D51-B09B-4E8FAD3CC6BA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGalviViaEvent
    {
        /// <summary>
        /// Takes bool because FentetiaEnable on IGalviViaManager is bool; the other enable
        /// callbacks take Int32 to match their Int32 properties.
        /// </summary>
        void OnFentetiaEnableChanged(bool newValue);
        void OnActiveProfileChanged(Int32 newValue);
        void OnSurroundVirtualizerEnableChanged(Int32 newValue);
        void OnDialogEnhancerEnableChanged(Int32 newValue);
        void OnVolumeLevelerEnableChanged(Int32 newValue);
        void OnBassEnhancerEnableChanged(Int32 newValue);
        /// <summary>
        /// The array type matches the GEQLevels property on IGalviViaManager.
        /// </summary>
        void OnGEQLevelsChanged(Int32[] newValue);
        void OnActiveEndpointChanged(Int32 endpointIndex, bool add);
        void OnDefaultEndpointChanged(Int32 endpointIndex);
        void OnDeviceModeChanged(Int32 newValue);
    }
}
