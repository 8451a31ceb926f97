// Stand-in for further Unity engine members that src/ calls: render textures, old Application level
// calls, TextEditor copy, Collision2D, Renderer.materials. Not Unity's code; written from how src/ uses them.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public partial class StateMachineBehaviour
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }

    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

    public sealed partial class RenderTexture
    {
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite)
            => new RenderTexture(width, height, depthBuffer);
    }

    public partial class Texture
    {
        /// <summary>Textures made or loaded by script stay readable.</summary>
        public bool isReadable => true;
    }

    /// <summary>Copy puts the selected text on the clipboard (GUIUtility.systemCopyBuffer).</summary>
    public partial class TextEditor
    {
        public string text { get; set; } = "";
        bool isAllSelected;

        public void SelectAll() { isAllSelected = true; }

        public void Copy()
        {
            if (isAllSelected) GUIUtility.systemCopyBuffer = text;
        }
    }

    public static partial class Application
    {
        public static int loadedLevel => SceneManager.GetActiveScene().buildIndex;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
    }

    /// <summary>What a 2D collision callback gets; the stand-in runs no physics, so nothing sends one.</summary>
    public partial class Collision2D
    {
        public GameObject gameObject { get; set; }
    }

    public static partial class Random
    {
        /// <summary>Unity's old name of Range.</summary>
        public static int RandomRange(int min, int max) => Range(min, max);
    }

    public partial class Renderer
    {
        /// <summary>All materials of the renderer; as in Unity the getter hands out a new array, so writing into it changes nothing.</summary>
        public Material[] materials
        {
            get => new Material[] { material };
            set { if (value != null && value.Length > 0) material = value[0]; }
        }
    }
}
