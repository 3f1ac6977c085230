// Stand-in for the Windows Media Player ActiveX control's interop library (WMPLib), which does not
// exist here. Windows Media Player is a renderer and is not rebuilt: this keeps playlists and media
// items, reads .m3u/.wpl playlists and a WAV file's duration, and keeps the play state and a clock,
// with only the members that the player calls. It shows no picture and plays no sound.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace WMPLib
{
    /// <summary>The play states that the player and this stand-in use, numbered as the real control numbers them.</summary>
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3,
        wmppsMediaEnded = 8
    }

    /// <summary>Answers isIdentical[other]: whether two media are the same object.</summary>
    public class IdentityTest
    {
        private readonly IWMPMedia _media;

        internal IdentityTest(IWMPMedia media)
        {
            _media = media;
        }

        public bool this[IWMPMedia other]
        {
            get { return ReferenceEquals(_media, other); }
        }
    }

    public interface IWMPMedia
    {
        string name { get; }
        string sourceURL { get; }
        double duration { get; }
        int imageSourceWidth { get; }
        int imageSourceHeight { get; }
        IdentityTest isIdentical { get; }
        bool get_isIdentical(IWMPMedia other);
        string getItemInfo(string attribute);
        void setItemInfo(string attribute, string value);
    }

    public interface IWMPPlaylist
    {
        int count { get; }
        IWMPMedia this[int index] { get; }
        void appendItem(IWMPMedia item);
        void insertItem(int index, IWMPMedia item);
        void removeItem(IWMPMedia item);
        void moveItem(int oldIndex, int newIndex);
        void clear();
        void setItemInfo(string attribute, string value);
    }

    public interface IWMPCdrom
    {
        string driveSpecifier { get; }
        IWMPPlaylist Playlist { get; }
    }

    public interface IWMPCdromCollection
    {
        int count { get; }
        IWMPCdrom Item(int index);
        IWMPCdrom getByDriveSpecifier(string driveSpecifier);
    }

    /// <summary>A media item: a file or address, with what its header tells plainly.</summary>
    public class Media : IWMPMedia
    {
        private readonly string _url;
        private readonly double _duration;
        private readonly Hashtable _info = new Hashtable();

        public Media(string url)
        {
            _url = url;
            // Only a file that reads as RIFF/WAVE with a fmt chunk before its data chunk gets a
            // duration here; every other file or address gets 0, while the real control reports
            // the length of any media it can open.
            _duration = ReadWaveDuration(url);
        }

        public string name
        {
            get { return Path.GetFileNameWithoutExtension(_url); }
        }

        public string sourceURL
        {
            get { return _url; }
        }

        public double duration
        {
            get { return _duration; }
        }

        /// <summary>
        /// Fixed at 0 in this stub, as is imageSourceHeight; the real control gives the video's
        /// frame size once the media is open.
        /// </summary>
        public int imageSourceWidth
        {
            get { return 0; }
        }

        public int imageSourceHeight
        {
            get { return 0; }
        }

        public IdentityTest isIdentical
        {
            get { return new IdentityTest(this); }
        }

        public bool get_isIdentical(IWMPMedia other)
        {
            return ReferenceEquals(this, other);
        }

        public string getItemInfo(string attribute)
        {
            if (_info.Contains(attribute))
            {
                return (string)_info[attribute];
            }
            if (attribute == "Title")
            {
                return name;
            }
            if (attribute == "SourceURL")
            {
                return _url;
            }
            return string.Empty;
        }

        public void setItemInfo(string attribute, string value)
        {
            if (attribute != string.Empty)
            {
                _info[attribute] = value;
            }
        }

        /// <summary>A WAV file's length: its data size over its byte rate. 0 for anything else.</summary>
        private static double ReadWaveDuration(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return 0;
                }
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    if (new string(reader.ReadChars(4)) != "RIFF")
                    {
                        return 0;
                    }
                    reader.ReadInt32();
                    if (new string(reader.ReadChars(4)) != "WAVE")
                    {
                        return 0;
                    }
                    int byteRate = 0;
                    while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
                    {
                        string id = new string(reader.ReadChars(4));
                        int size = reader.ReadInt32();
                        long next = reader.BaseStream.Position + size + (size & 1);
                        if (id == "fmt ")
                        {
                            reader.ReadInt32();                 // format, channels
                            reader.ReadInt32();                 // sample rate
                            byteRate = reader.ReadInt32();
                        }
                        else if (id == "data")
                        {
                            return byteRate > 0 ? (double)size / byteRate : 0;
                        }
                        reader.BaseStream.Position = next;
                    }
                }
            }
            catch (IOException)
            {
            }
            return 0;
        }
    }

    /// <summary>A list of media, 0-based.</summary>
    public class Playlist : IWMPPlaylist
    {
        private readonly ArrayList _items = new ArrayList();

        /// <summary>A list read from a .m3u (Shift-JIS) or .wpl file; any other address is one item.</summary>
        public static Playlist Load(string url)
        {
            Playlist list = new Playlist();
            if (string.IsNullOrEmpty(url))
            {
                return list;
            }
            string ext = Path.GetExtension(url).ToLower();
            if (ext == ".m3u" && File.Exists(url))
            {
                foreach (string line in File.ReadAllLines(url, Encoding.GetEncoding("shift_jis")))
                {
                    string entry = line.Trim();
                    if (entry.Length > 0 && !entry.StartsWith("#"))
                    {
                        list.appendItem(new Media(Resolve(url, entry)));
                    }
                }
            }
            else if (ext == ".wpl" && File.Exists(url))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(url);
                foreach (XmlElement media in doc.GetElementsByTagName("media"))
                {
                    list.appendItem(new Media(Resolve(url, media.GetAttribute("src"))));
                }
            }
            else
            {
                list.appendItem(new Media(url));
            }
            return list;
        }

        private static string Resolve(string listPath, string entry)
        {
            if (entry.Contains("://") || Path.IsPathRooted(entry))
            {
                return entry;
            }
            return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(listPath)), entry);
        }

        public int count
        {
            get { return _items.Count; }
        }

        public IWMPMedia this[int index]
        {
            get { return (IWMPMedia)_items[index]; }
        }

        public void appendItem(IWMPMedia item)
        {
            _items.Add(item);
        }

        public void insertItem(int index, IWMPMedia item)
        {
            _items.Insert(index, item);
        }

        public void removeItem(IWMPMedia item)
        {
            _items.Remove(item);
        }

        public void moveItem(int oldIndex, int newIndex)
        {
            object item = _items[oldIndex];
            _items.RemoveAt(oldIndex);
            _items.Insert(newIndex, item);
        }

        public void clear()
        {
            _items.Clear();
        }

        /// <summary>"SortAttribute" sorts the list by that attribute of its items.</summary>
        public void setItemInfo(string attribute, string value)
        {
            if (attribute == "SortAttribute")
            {
                // OrderBy is stable: items with equal keys keep their order
                IWMPMedia[] items = _items.Cast<IWMPMedia>()
                    .OrderBy(m => m.getItemInfo(value), StringComparer.CurrentCultureIgnoreCase).ToArray();
                _items.Clear();
                _items.AddRange(items);
            }
        }
    }

    /// <summary>No CD or DVD drive is seen here.</summary>
    public class CdromCollection : IWMPCdromCollection
    {
        /// <summary>
        /// This stub reports no drives, and Item and getByDriveSpecifier give null, whereas the
        /// real collection lists the computer's CD and DVD drives.
        /// </summary>
        public int count
        {
            get { return 0; }
        }

        public IWMPCdrom Item(int index)
        {
            return null;
        }

        public IWMPCdrom getByDriveSpecifier(string driveSpecifier)
        {
            return null;
        }
    }
}
