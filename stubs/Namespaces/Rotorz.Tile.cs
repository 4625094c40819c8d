// Stand-in for the Rotorz.Tile namespace, which the game names only in a using line.
namespace Rotorz.Tile
{
}
