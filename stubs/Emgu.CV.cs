// Stand-in for Emgu CV, which the NuGet registry here does not serve. ReverseComparer.cs imports
// the two namespaces below and calls nothing from them, so they are declared empty.
namespace Emgu.CV
{
}

namespace Emgu.CV.Structure
{
}
