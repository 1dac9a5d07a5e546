using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace SolveRia
{
    /// <summary>
    /// Wrapper class around the MRU
    /// Stores the folder path and the filename in seperate attributes
    /// </summary>
    public class RecentMRUs
    {
        /// <summary>
        /// Returns or sets the filename of the recently loaded file
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Returns or sets the full folder path of the recently loaded file
        /// </summary>
        public string FolderPath { get; set; }

        /// <summary>
        /// Returns the parent path of the folder of the recently loaded file
        /// </summary>
        public string FolderName
        {
            // This is the parent of FolderPath, not the folder's own name: "C:\a\b" gives "C:\a".
            get { return Path.GetDirectoryName(FolderPath); }
        }

        /// <summary>
        /// Returns or sets the time, when the file was last opened. Is not used or relevant for now
        /// </summary>
        public DateTime CurrentDate { get; set; }
    }

    /// <summary>
    /// This static class handles the process of adding, removing, saving and loading 
    /// most recently used files /MRU
    /// </summary>
    public static class MRUManager
    {
        private static RadObservableCollection<RecentMRUs> mruList;
        /// <summary>
        /// Returns or sets the list of most recently used files
        /// </summary>
        public static RadObservableCollection<RecentMRUs> MRUList
        {
            get {
                if (mruList == null) {
                    // Created on first access, so callers never see null.
                    mruList = new RadObservableCollection<RecentMRUs>();
                }
                return mruList;
            }
        }

        /// <summary>
        /// Adds a file with its full path and filename to the MRU list
        /// 
        /// Checks for duplicates
        /// </summary>
        /// <param name="fullFilename">Full path and Filename</param>
        public static bool AddMRU(string fullFilename)
        {
            // Paths are compared case-insensitively by file name and folder. A file that is
            // already listed moves to the front instead of appearing twice. The settings are saved
            // after every add.
            var name = new RecentMRUs() { CurrentDate= DateTime.Now, FileName = Path.GetFileName(fullFilename), FolderPath= Path.GetDirectoryName(fullFilename)  };
            // Check if there is an file with the same name and folder
            RecentMRUs result = MRUList.FirstOrDefault(m => (m.FileName.Equals(name.FileName, StringComparison.OrdinalIgnoreCase)
                                                    && m.FolderPath.Equals(name.FolderPath, StringComparison.OrdinalIgnoreCase)));
            if (result != null)
            {
                //Delete the previous entry
                MRUList.Remove(result);
            }
            //Add the new MRU File
            MRUList.Insert(0, name);
            //Save the new MRU List
            SaveMRU();
            return true;
        }

        /// <summary>
        /// Removes the <paramref name="name"/> from the MRUList
        /// </summary>
        /// <param name="name">Fullpath and filename to remove from MRUList</param>
        public static bool RemoveMRU(string name)
        {
            // Check if there is an file with the same name and folder
            RecentMRUs result = MRUList.FirstOrDefault(m => (m.FileName.Equals(Path.GetFileName(name), StringComparison.OrdinalIgnoreCase)
                                                    && m.FolderPath.Equals(Path.GetDirectoryName(name), StringComparison.OrdinalIgnoreCase)));
            if (result != null)
            {
                //Delete the previous entry
                MRUList.Remove(result);
            }
            //Save the new MRU List
            SaveMRU();
            return true;
        }

        /// <summary>
        /// Loads the mru list from the disk into the MRUList property
        /// </summary>
        public static void LoadAllMRU()
        {
            LoadMRU(MRUList);
        }

        /// <summary>
        /// Converts the whole mru list entries to the settings class, so the user
        /// Settings can save the MRU's permanently.
        /// </summary>
        private static bool SaveMRU()
        {
            try
            {
                // The stored list is rebuilt from scratch, so its order always follows MRUList,
                // newest first.
                ClearAllMRU();

                int i = 0;
                // Make a list of foldernames(path) and filenames so it can be persisted to disk
                foreach (var mru in MRUList)
                {//only a limited number of files is kept
                    // Joined with a backslash; LoadMRU splits it again with the Path methods.
                    MainSettings.MRU.Add(mru.FolderPath + "\\" + mru.FileName);
                    i++;
                    // i is counted before the test, so at most 16 paths are written. The in-memory
                    // list itself is not trimmed. Returns true only when entries were cut off.
                    if (i>15) { return true; }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Loads the whole mru list on a mainwindow level.
        /// </summary>
        private static void LoadMRU(RadObservableCollection<RecentMRUs> mruList)
        {
            try
            {
                mruList.Clear();
                //Initialize the MRU Settings List if necessary
                if (MainSettings.MRU == null)
                {
                    // Settings may hold no list yet, so an empty one is created before reading.
                    MainSettings.MRU = new StringCollection();
                }
                //Load the mrulist and fill the structure
                foreach (string mru in MainSettings.MRU)
                {
                    // The settings keep only paths, so CurrentDate becomes the load time.
                    var name = new RecentMRUs() { CurrentDate = DateTime.Now, FileName = Path.GetFileName(mru), FolderPath = Path.GetDirectoryName(mru) };
                    mruList.Add(name);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the whole mru list entry.
        /// </summary>
        public static void ClearAllMRU()
        {
            // The settings list can still be null if nothing has been loaded yet.
            MainSettings.MRU?.Clear();            
        }
    }
}
