/*
 * Holds the storage layout as one shared instance. The layout is a save directory, which defaults
 * to "Data" under the current directory, with subfolders for item images, serializable data and
 * portfolios. Every path getter joins the save directory with one subfolder name. Each call to
 * Instance() creates any of the four directories that is missing, so a path changed through a
 * setter exists on disk only after Instance() runs again.
 */
using System;
using System.Linq;

using System.IO;
using System.Collections;


namespace PELVORIO.Entity
{
    public class SystemConfig
    {
        private static SystemConfig instance;
        private String ItemContentDirectoryName;
        private String SerializableDirectoryName;
        private String SaveDirectoryPath;
        private String PortfolioName;



        /// <summary>
        /// A private Constructor prevents to any other class from instantiating.
        /// </summary>
        private SystemConfig()
        {
            this.SaveDirectoryPath =Path.Combine(Directory.GetCurrentDirectory(), "Data");
            this.ItemContentDirectoryName = "Images";
            this.SerializableDirectoryName = "Serializable";
            this.PortfolioName = "Portfolios";
        }

        /// <summary>
        /// Static methodsInstance() to instantiate the class. Every methods are called on this class instance.
        /// This object is lazily instantiate.
        /// </summary>
        /// <returns></returns>
        public static SystemConfig Instance()
        {
            // The instance is created lazily and without locking, on the first call only.
            if (instance == null)
            {
                instance = new SystemConfig();
            }
            // These checks run on every call, not just the first, so deleted or newly configured
            // directories are recreated.
            if (Directory.Exists(instance.GetSaveDirectoryPath()) == false)
            {
                Directory.CreateDirectory(instance.GetSaveDirectoryPath());
            }
            if (Directory.Exists(instance.GetSaveItemContentPath()) == false)
            {
                Directory.CreateDirectory(instance.GetSaveItemContentPath());
            }
            if (Directory.Exists(instance.GetSaveSerializablePath()) == false)
            {
                Directory.CreateDirectory(instance.GetSaveSerializablePath());
            }
            if (Directory.Exists(instance.GetSavePortfolioPath()) == false)
            {
                Directory.CreateDirectory(instance.GetSavePortfolioPath());
            }
            return instance;
        }
        /// <summary>
        /// Returns true only when the save directory is a direct child of topdir, compared by
        /// lowercased full path, and it contains both the serializable and image subfolders. The
        /// portfolio folder is not checked. For example, with topdir "C:\app" and a save path of
        /// "C:\app\Data", the method needs "C:\app\Data\Serializable" and "C:\app\Data\Images" to
        /// exist.
        /// </summary>
        public Boolean IsStorageStructure(String topdir)
        {
            DirectoryInfo di1 = new DirectoryInfo(topdir);
            DirectoryInfo[] dirs = di1.GetDirectories();
            ArrayList dirName = new ArrayList();
            foreach (DirectoryInfo dir in dirs)
            {
                dirName.Add(dir.FullName.ToLower());
            }
            if (dirName.Contains(this.SaveDirectoryPath.ToLower()))
            {
                DirectoryInfo di2 = new DirectoryInfo(this.SaveDirectoryPath);
                DirectoryInfo[] dirs2 = di2.GetDirectories();
                ArrayList dirName2 = new ArrayList();
                foreach (DirectoryInfo dir in dirs2)
                {
                    dirName2.Add(dir.Name.ToLower());
                }
                if (dirName2.Contains(this.SerializableDirectoryName.ToLower()) && dirName2.Contains(this.ItemContentDirectoryName.ToLower()))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Performs no work and always returns true.
        /// </summary>
        public Boolean LoadDefaultStorageTree()
        {
            return true;
        }
        public String GetSaveDirectoryPath()
        {
            return SaveDirectoryPath;
        }
        public void SetSaveDirectoryPath(String path)
        {
            this.SaveDirectoryPath = path;
        }
        public String GetSaveSerializablePath()
        {
            return this.SaveDirectoryPath + Path.DirectorySeparatorChar + SerializableDirectoryName;
        }
        public String GetSavePortfolioPath()
        {
            return this.SaveDirectoryPath + Path.DirectorySeparatorChar + PortfolioName;
        }
        /// <summary>
        /// Returns only the portfolio folder name, which Portfolio.Save and Load combine with the
        /// save directory themselves.
        /// </summary>
        public String GetPortfolioDirectoryName() {
            return this.PortfolioName;
        }
        public void SetPortfolioDirectoryName(String name) {
            this.PortfolioName = name;
        }
        public String GetSaveItemContentPath()
        {
            return this.SaveDirectoryPath + Path.DirectorySeparatorChar + ItemContentDirectoryName;
        }
        internal void SetItemContentDirectoryName(String name)
        {
            this.ItemContentDirectoryName = name;
        }
        public String GetItemContentDirectoryName()
        {
            return ItemContentDirectoryName;
        }
        internal void SetSerializableDirectoryName(String name)
        {
            this.SerializableDirectoryName = name;
        }
        public String GetSerializableDirectoryName()
        {
            return this.SerializableDirectoryName;
        }
    }
}
