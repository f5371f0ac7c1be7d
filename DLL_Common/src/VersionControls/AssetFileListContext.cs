/*
 * Asset file listing. Each AssetFileInfo records an asset name, an int version, a uri and a local
 * flag, and the entries are gathered in a list that starts empty.
 */
using System.Collections.Generic;

namespace DLL_Common.VersionControls
{
    public class AssetFileInfo
    {
        public string assetname;
        public int version;
        public string uri;
        public bool local;
    }

    public class AssetFileListContext
    {
        public List<AssetFileInfo> assetbundles = new List<AssetFileInfo>();
    }
}
