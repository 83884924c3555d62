// Issue 3: Title starts, SelectStage builds its cards and changes page, Tutorial opens and returns; no exception.
using System.Linq;
using NurieHost;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tests in the "server" collection are run one at a time by xunit, not in parallel with each
    /// other.
    /// </summary>
    [Collection("server")]
    public class TitleTests : GameTest
    {
        /// <summary>
        /// Each name is looked up with Transform.Find on a plain name, which searches only the
        /// direct children of ManagerRootGO.
        /// </summary>
        static readonly string[] Managers =
        {
            "DataManager", "ServerDataManager", "SoundManager", "StatusManager", "CollaborationManager",
            "AutoLoginManager", "TwitterManager", "AllAnalyticsManager", "BelledexIntroManager",
        };

        [Fact]
        public void TitleStartsWithThePersistentManagers()
        {
            Load(Scenes.Title);

            Assert.Equal(Scenes.Title, ActiveScene);
            Transform root = GameObject.Find("ManagerRootGO").transform;
            foreach (string name in Managers)
            {
                // The manager's name is in the failure message, so a failing run shows which child
                // is absent.
                Assert.True(root.Find(name) != null, name + " missing under ManagerRootGO");
            }
            Assert.NotNull(Find<SoundManager>("ManagerRootGO/SoundManager"));
            Assert.Equal("Title", StatusManager.NowScene);
            Assert.StartsWith("scene: Title", Shell.Show());
            AssertNoErrors();
        }

        [Fact]
        public void StartOpensTheGalleryAndAPageButtonChangesPage()
        {
            Load(Scenes.Title);
            Click("btnStart");

            Assert.Equal(Scenes.SelectStage, ActiveScene);
            // Cards keeps only the candidates present in the scroll content, so this means the
            // first page holds stage1 and stage10 but not stage11.
            Assert.Equal(new[] { "stage1", "stage10" }, Cards(new[] { "stage1", "stage10", "stage11" }));

            Click("btnGallery2");

            // After btnGallery2, stage1 is gone and stage11 and stage20 are present, and gallery 1
            // is recorded as the last played "normal" gallery.
            Assert.Equal(new[] { "stage11", "stage20" }, Cards(new[] { "stage1", "stage11", "stage20" }));
            Assert.Equal(1, DM.GetLastPlayGalleryNum("normal"));
            AssertNoErrors();
        }

        [Fact]
        public void TutorialOpensAndItsBackButtonReturnsToTitle()
        {
            Load(Scenes.Title);
            Click("btnTutorial");
            Assert.Equal(Scenes.Tutorial, ActiveScene);

            Click("btnBack");
            Assert.Equal(Scenes.Title, ActiveScene);
            AssertNoErrors();
        }

        /// <summary>
        /// Returns the given names, in their given order, for which an object exists under the
        /// gallery's scroll content path.
        /// </summary>
        static string[] Cards(string[] names)
        {
            return names.Where(n => GameObject.Find("bgCanvas/Scroll View/Viewport/Content/" + n) != null).ToArray();
        }
    }
}
