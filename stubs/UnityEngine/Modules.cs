// Stand-in for Unity's UI, scene management and tilemap modules, and for the RuleTile of the 2D tilemap extras.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    // A load happens at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => LoadScene(Host.scenes.FindIndex(s => s.name == sceneName), sceneName);

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, "#" + sceneBuildIndex);

        static void LoadScene(int index, string scene)
        {
            if (index < 0 || index >= Host.scenes.Count)
            {
                Console.WriteLine($"Scene '{scene}' couldn't be loaded: it is not in the build.");
                return;
            }
            Host.pending = index;
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    public class Tile : TileBase
    {
    }

    public class Tilemap : Behaviour
    {
        /// <summary>
        /// Cells are keyed by x and y alone, while Unity's Tilemap addresses cells by Vector3Int,
        /// with a z as well.
        /// </summary>
        public readonly Dictionary<(int x, int y), TileBase> cells = new Dictionary<(int x, int y), TileBase>();

        public void SwapTile(TileBase changeTile, TileBase newTile)
        {
            foreach ((int x, int y) cell in cells.Keys.Where(cell => cells[cell] == changeTile).ToList())
            {
                cells[cell] = newTile;
            }
        }
    }
}

namespace UnityEngine
{
    public class RuleTile : Tilemaps.TileBase
    {
    }
}
