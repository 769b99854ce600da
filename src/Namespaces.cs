// Namespaces that some files import; nothing is declared in them.
namespace com.tot.game
{
}

namespace BeldaVik.Common.Util
{
}

namespace FentaLio.Protocol
{
}

namespace MyProtocol
{
}
