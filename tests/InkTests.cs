// Issue 2: the ink count is saved through DataManager and the ES2 stand-in and read back after a restart.
using NurieHost;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class InkTests : GameTest
    {
        [Fact]
        public void InkCountIsSavedAndReadBack()
        {
            Load(Scenes.Title);
            Find<DataManager>("ManagerRootGO/DataManager").SetTotalInkNumFunc(42);

            Restart();
            Load(Scenes.Title);

            Assert.Equal(42, Find<DataManager>("ManagerRootGO/DataManager").GetTotalInkNumFunc());
            Assert.Contains("inkText: 042", Shell.Show());
            AssertNoErrors();
        }
    }
}
