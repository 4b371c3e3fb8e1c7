// Stand-ins for namespaces the game's scripts import and use nothing from (not the makers' code):
// Unity's audio mixer and in-app purchasing, and a touch-controls package. One empty type each
// lets the import compile.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

namespace UnityEngine.Purchasing
{
    public class Product
    {
    }
}

namespace CnControls
{
    public static class CnInputManager
    {
    }
}
