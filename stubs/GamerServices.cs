// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices and Microsoft.Xna.Framework.Net, which
// MonoGame does not ship. The game only names them in using lines and uses none of their types.
namespace Microsoft.Xna.Framework.GamerServices
{
}

namespace Microsoft.Xna.Framework.Net
{
}
