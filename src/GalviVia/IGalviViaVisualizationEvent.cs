/*
 * Callback that a client implements and passes to RegisterVisualizationCallback; it receives the
 * same gain and excitation float arrays that GetVisualizationData returns.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviVia
{
    [ComVisible(true)]
    [Guid("156AB8DE-D8FD-406E-910B-7ABC935F2E28")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGalviViaVisualizationEvent
    {
        void OnVisualizationChanged(float[] gains, float[] excitations);
    }
}
