/*
 * Describes one demo clip in the shape XmlSerializer loads and saves: the plain properties are
 * serialized, and the XmlIgnore ones are computed from them. File paths are built under
 * App.MediaItemsPath, and ProfileValue turns the Profile name into a LocalProfile number that the
 * window passes to the API.
 */
using System;
using System.IO;

namespace ZentaTor
{
    public class MediaItemInfo
    {
        public string Title { get; set; }
        public string Duration { get; set; }
        public string MediaFile { get; set; }
        public string ThumbFile { get; set; }
        public string Profile { get; set; }
        public int Index { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public string MediaFileFullPath
        {
            get
            {
                // Plain concatenation, so App.MediaItemsPath must already end with a directory
                // separator.
                return App.MediaItemsPath + MediaFile;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public string ThumFileFullPath
        {
            get
            {
                return App.MediaItemsPath + ThumbFile;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool IsThumbFileExist
        {
            get
            {
                return File.Exists(this.ThumFileFullPath);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool IsMediaFileExist
        {
            get
            {
                return File.Exists(this.MediaFileFullPath);
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public int ProfileValue
        {
            get
            {
                // Profile is matched to a LocalProfile name without regard to case, so "movie"
                // gives 3; a null or unknown name throws inside Enum.Parse and leaves 0
                // (DolbyOff).
                int result = (int)LocalProfile.DolbyOff;
                try
                {
                    result = (int)Enum.Parse(typeof(LocalProfile), this.Profile, true);
                }
                catch (Exception)
                {
                }

                return result;
            }
        }        
    }


    public enum LocalProfile
    {
        DolbyOff=0,
        Flat=1,
        Game=2,
        Movie=3,
        Music=4,
        Voice=5
    }
}
