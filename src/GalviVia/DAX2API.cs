using System.Runtime.InteropServices;

namespace GalviVia
{
    /// <summary>
    /// The audio API service's COM class; the service implements IGalviViaManager,
    /// IGalviViaEndpointIntelligence and IGalviViaAdvanced on it.
    /// </summary>
    [ComImport]
    [Guid(Constant.ClassId)]
    public class DAX2API
    {
    }
}
