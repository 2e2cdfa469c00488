/*
 * Holds the list of demo clips and moves it to and from XML with XmlSerializer. The window's view
 * model fills it from LoadInStoreDemoContent, which builds the items in code. LoadObj and
 * SaveObjToString read the same shape from a file and write it to a string, giving null or empty
 * text when the serializer fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ZentaTor
{
    public class MediaItems
    {
        /// <summary>
        /// A public field, so XmlSerializer writes and reads it as the item list.
        /// </summary>
        public List<MediaItemInfo> ItemsGroup = new List<MediaItemInfo>();
        

        public static MediaItems LoadInStoreDemoContent()
        {
            MediaItems items = new MediaItems();

            
            // Index 1 makes this the first item for the window's Prev and Next stepping.
            MediaItemInfo item1 = new MediaItemInfo()
            {
                Duration = "01:08",
                Title = "Silent",
                MediaFile = "Demo-Content.wmv",
                Index=1,
                Profile = "Movie",
            };
            items.ItemsGroup.Add(item1);

            return items;

        }
        /// <summary>
        /// 从xml文件读取数据,并序列化
        /// </summary>
        public static MediaItems LoadObj(string xmlFile)
        {
            if (string.IsNullOrEmpty(xmlFile))
            {
                return null;
            }
            XmlSerializer serializer = new XmlSerializer(typeof(MediaItems));
            // The reader is opened outside the try, so a missing or unreadable file throws to the
            // caller; only a failed deserialization returns null.
            StreamReader stream = new StreamReader(xmlFile);
            MediaItems data = null;
            try
            {
                data = (MediaItems)serializer.Deserialize(stream);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return data;
        }

        /// <summary>
        /// 对象转换为xml字符串
        /// </summary>
        public static string SaveObjToString(MediaItems objs)
        {
            if (objs == null)
            {
                return "";
            }
            string result = "";
            XmlSerializer serializer = new XmlSerializer(typeof(MediaItems));
            StringWriter stream = new StringWriter();
            try
            {
                serializer.Serialize(stream, objs);
                result = stream.ToString();
            }
            catch (Exception)
            {
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return result;
        }

    }

}
