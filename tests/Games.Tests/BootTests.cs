/*
 * Loads the boot scene, goes to scene 1 and back, and checks that the GameConstants and
 * global_all_scene_manager singletons live on and stay unique.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using Xunit;

namespace Games.Tests
{
    using Player = UnityEngine.StandIn.Player;

    public class BootTests : StandInTest
    {
        [Fact]
        public void Scene0_singletons_survive_scene_loads_and_a_second_copy_destroys_itself()
        {
            SceneManager.LoadScene(0);
            Player.Frame();
            var constants = GameConstants.instance;
            var manager = global_all_scene_manager.instance;
            Assert.True(constants && manager);

            SceneManager.LoadScene(1);
            Player.Run(0.2f);
            // A destroyed Unity object converts to false, so this shows that both objects lived
            // through the load of scene 1.
            Assert.True(constants && manager);

            SceneManager.LoadScene(0);
            Player.Run(0.2f);
            Assert.Same(constants, GameConstants.instance);
            Assert.Same(manager, global_all_scene_manager.instance);
            // Scene 0 is loaded again here, yet only the first instance of each type remains.
            Assert.Single(Object.FindObjectsOfType<GameConstants>());
            Assert.Single(Object.FindObjectsOfType<global_all_scene_manager>());
        }
    }
}
