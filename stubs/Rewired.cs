// Stand-in for Rewired: a plain stand-in; the game only names the namespace, so it holds a marker type.
namespace Rewired
{
    internal class Marker { }
}
