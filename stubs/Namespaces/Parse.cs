// Stand-in for the Parse namespace, which the game names only in a using line.
namespace Parse
{
}
