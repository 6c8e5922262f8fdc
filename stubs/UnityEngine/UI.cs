// Stand-in for the Unity UI Text, the SceneManagement namespace that two scripts import, and the Advertisements
// check: only what the game calls. Nothing is drawn; the start program prints the texts.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Imported by two scripts that call nothing in it.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Ad service stand-in: an ad is always ready.</summary>
    public static class Advertisement
    {
        public static bool IsReady() => true;
    }
}
