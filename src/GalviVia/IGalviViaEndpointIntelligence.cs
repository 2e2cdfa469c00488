/*
 * Declares a vtable-only COM interface that lists endpoints and peripherals through count
 * properties and getters that take an index, and selects one of each; device data comes back
 * through out parameters rather than return values.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviVia
{
    [ComVisible(true)]
    [Guid("81042F98-ED3F-4210-832E-28BB56A98EEB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGalviViaEndpointIntelligence
    {
        int EndpointCount { get; }
        void GetEndpointData(int nIndex, out string friendlyName, out uint formFactor, out bool offloaded, out bool defaultDevice);

        int SelectedEndpoint { set; get; }

        int PeripheralCount { get; }
        void GetPeripheralData(Int32 index, out string brand, out string model, out byte[] deviceBitmap);

        void SelectPeripheral(Int32 endpointIndex, Int32 periferalIndex);
        Int32 GetSelectedPeripheral(Int32 endpointIndex);
        /// <summary>
        /// COM has no overloading, so this and the two-argument SelectPeripheral take separate
        /// vtable slots, and the exported type library gives this one a decorated name.
        /// </summary>
        void SelectPeripheral(Int32 peripheralIndex);
    } 
}
