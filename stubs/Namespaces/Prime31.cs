// Stand-in for the Prime31 namespace, which the game names only in a using line.
namespace Prime31
{
}
