using SolveRia;
using Xunit;

namespace Brateria.Tests.Designer.Start
{
    // Opening or saving a configuration puts its file first in the recent configurations
    // (MRUManager.AddMRU); the list kept for the next start (MainSettings.MRU) holds 16 files.
    public class RecentFilesTests
    {
        [Fact]
        public void OpenedFileGoesFirstAndTheKeptListIsCapped()
        {
            string folder = Path.Combine(Path.GetTempPath(), "configs");
            MainSettings.MRU = new System.Collections.Specialized.StringCollection();
            MRUManager.LoadAllMRU();
            for (int i = 0; i < 20; i++)
                MRUManager.AddMRU(Path.Combine(folder, "config" + i + ".xml"));
            MRUManager.AddMRU(Path.Combine(folder, "CONFIG3.xml"));

            Assert.Equal(20, MRUManager.MRUList.Count);
            Assert.Equal("CONFIG3.xml", MRUManager.MRUList[0].FileName);
            Assert.Equal("config19.xml", MRUManager.MRUList[1].FileName);
            Assert.Equal(16, MainSettings.MRU.Count);
            Assert.Equal(folder + "\\" + "CONFIG3.xml", MainSettings.MRU[0]);
        }
    }
}
