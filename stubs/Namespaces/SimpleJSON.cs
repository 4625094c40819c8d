// Stand-in for the SimpleJSON namespace, which the game names only in a using line.
namespace SimpleJSON
{
}
