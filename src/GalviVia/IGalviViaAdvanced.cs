/*
 * Declares a vtable-only COM interface that registers and unregisters the two callback interfaces,
 * lets a client poll the same float arrays the visualization callback receives, and passes process
 * IDs as int.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviVia
{
    [ComVisible(true)]
    [Guid("F8087644-3078-4BD0-877A-FBDAF19F6560")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGalviViaAdvanced
    {
        void RegisterCallback(IGalviViaEvent callback);
        /// <summary>
        /// Takes no argument, so it cannot name which callback to drop.
        /// </summary>
        void UnregisterCallback();
        void GetVisualizationData(out float[] gain, out float[] excitation);
        void RegisterVisualizationCallback(IGalviViaVisualizationEvent callback);
        void UnregisterVisualizationCallback();
        int GetAPIProcessID();
        void SetClientActive(int clientProcessID);
    };
}
