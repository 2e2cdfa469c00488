/*
 * Declares a vtable-only COM interface of string-keyed tracking calls plus an integer state read
 * and write; TrackFeatureTimeStop takes only the group, not a feature name.
 */
using System;
using System.Runtime.InteropServices;

namespace GalviVia
{
    [ComVisible(true)]
    [Guid("BE962196-7577-4A3F-A3EF-501222DF752C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGalviViaDataTrackInterface
    {
        void TrackFeatureChange(string featureName);
        void TrackFeatureTime(string featureGroup, string featureName);
        void TrackFeatureTimeStop(string featureGroup);

        int GetTrackState();
        void SetTrackState(int state);
    };
}
